namespace Primavera

type ProjectInfo = { fields: string[]; values: string[] }

type XerFileProjects = { normalProjects: ProjectInfo[] }

module XerParser =
  type ParseProjectInfosError = WrongValueCount of line: int

  /// Reads an XER file's PROJECT rows; the normal projects have export_flag Y.
  let ParseProjectInfos encoding xerFile =
    let lines = System.IO.File.ReadAllLines(xerFile, defaultValueArg encoding System.Text.Encoding.UTF8)
    let rec parse i table fields projects =
      if i = lines.Length then
        let normal p = Array.zip p.fields p.values |> Array.contains ("export_flag", "Y")
        Ok { normalProjects = List.filter normal projects |> List.rev |> Array.ofList }
      else
        match List.ofArray (lines[i].Split '\t') with
        | "%T" :: name :: _ -> parse (i + 1) name fields projects
        | "%F" :: names -> parse (i + 1) table (Array.ofList names) projects
        | "%R" :: values when table = "PROJECT" ->
          if values.Length <> fields.Length then Error(WrongValueCount(i + 1))
          else parse (i + 1) table fields ({ fields = fields; values = Array.ofList values } :: projects)
        | _ -> parse (i + 1) table fields projects
    parse 0 "" [||] []
