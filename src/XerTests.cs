/*
 * Checks that a small XER file round-trips, that its three PROJECT rows parse into two normal
 * projects, and that bad values or rows throw.
 */
namespace Da
{
  [TestClass]
  public class XerTests
  {
    [TestMethod]
    public void XerProjectsRoundTrip()
    {
      string xerFile = Path.GetTempFileName();
      File.WriteAllText(xerFile, "ERMHDR\n%T\tPROJECT\n%F\tproj_id\texport_flag\n%R\t1\tY\n%R\t2\tN\n%R\t3\tY\n");
      BasicTests.testThatXerProjectsRoundTrip(xerFile);
      Assert.HasCount(2, Primavera.XerParser.ParseProjectInfos(default, xerFile).ResultValue.normalProjects);
      // A value holding a newline cannot round-trip.
      Assert.ThrowsExactly<Exception>(() => BasicTests.testThatProjectInfoRoundTrips(
        new Primavera.ProjectInfo(["export_flag"], ["Y\n"])));
      // A row with three values under two fields, written as the file's seventh line.
      File.AppendAllText(xerFile, "%R\t4\tY\tX\n");
      Assert.Contains("WrongValueCount 7", Assert.ThrowsExactly<Exception>(
        () => BasicTests.testThatXerProjectsRoundTrip(xerFile)).Message);
    }
  }
}
