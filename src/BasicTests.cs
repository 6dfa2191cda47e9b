using System;
using Microsoft.FSharp.Core;
namespace Da
{
  public static partial class BasicTests
  {
    /// <summary>
    /// Tests that for a given xer file, all of the parsed projects roundtrip, i.e. they can
    /// be emitted back into XER code which parses to them.
    /// </summary>
    public static void testThatXerProjectsRoundTrip(string xerFile)
    {
      FSharpResult<Primavera.XerFileProjects, Primavera.XerParser.ParseProjectInfosError> parsedXerFile_ =
        Primavera.XerParser.ParseProjectInfos(FSharpValueOption<System.Text.Encoding>.ValueNone, xerFile);
      // A parse failure throws with the error text, so the test fails before any project is
      // checked rather than passing vacuously.
      if (parsedXerFile_.IsError)
      {
        Primavera.XerParser.ParseProjectInfosError parseError =
          parsedXerFile_.ErrorValue;
        throw new Exception(
          PrintfModule.PrintFormatToStringThen<string>(
            new PrintfFormat<string, Unit, string, string, Primavera.XerParser.ParseProjectInfosError>(
              "couldn't parse project infos: %P()",
              new object[1] { parseError },
              null)
          )
        );
      }
      Primavera.XerFileProjects parsedXerFile = parsedXerFile_.ResultValue;
      // Only normal projects are checked; any other kind in the file is skipped.
      Primavera.ProjectInfo[] projects = parsedXerFile.normalProjects;
      int index = 0;
      while (index < projects.Length)
      {
        Primavera.ProjectInfo pinfo = projects[index];
        // Stops at the first project that fails, since each check is expected to throw on
        // mismatch.
        testThatProjectInfoRoundTrips(pinfo);
        ++index;
      }
    }

    /// <summary>
    /// Tests that a project's XER code parses back to exactly that project.
    /// </summary>
    public static void testThatProjectInfoRoundTrips(Primavera.ProjectInfo pinfo)
    {
      string xerFile = Path.GetTempFileName();
      File.WriteAllText(xerFile, $"ERMHDR\n%T\tPROJECT\n%F\t{string.Join("\t", pinfo.fields)}\n%R\t{string.Join("\t", pinfo.values)}");
      FSharpResult<Primavera.XerFileProjects, Primavera.XerParser.ParseProjectInfosError> reparsed =
        Primavera.XerParser.ParseProjectInfos(FSharpValueOption<System.Text.Encoding>.ValueNone, xerFile);
      File.Delete(xerFile);
      if (reparsed.IsError || !reparsed.ResultValue.Equals(new Primavera.XerFileProjects(new[] { pinfo })))
      {
        throw new Exception("project doesn't round-trip: " + pinfo);
      }
    }
  }
}
