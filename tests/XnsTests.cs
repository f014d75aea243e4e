/*
 * Tests reading a raw MIKE11 cross-section text file into MIKE11_Xsection records: ids, resistance
 * settings, points and markers. The second test checks LF-only line endings, failing reads and the
 * messages they leave.
 */
using System;
using System.IO;
using Xunit;

namespace EvnoMex.Tests
{
  public class XnsTests
  {
    static readonly string _data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

    [Fact]
    public void Read_SampleGivesSectionsPointsAndMarkers()
    {
      MIKE11_XNS_raw_file f = new MIKE11_XNS_raw_file();
      f.Read(_data, "sample_xns.txt");
      Assert.True(f.OkRead, f.sMessages);
      Assert.Equal(5, f.XSa.Length);
      MIKE11_Xsection a = f.XSa[0], b = f.XSa[1], c = f.XSa[2], e = f.XSa[4];
      Assert.Equal(new object[] { "TOPO", "MAIN", 100.0, "M100", 0.0, 2, 1, 5 },
        new object[] { a.TopoId, a.BranchName, a.Chainage, a.XsId, a.Datum, a.ResistanceDistribution, a.ResistanceFormulation, a.nP });
      Assert.Equal(new[] { 10.0, 10.2, 0.040, 8 }, new[] { a.X[1], a.Z[1], a.R[1], a.Marker[1] });
      Assert.Equal(new[] { 10.0, 0, 1, 0.040, 1.0, -1.5 },
        new[] { b.Datum, b.ResistanceDistribution, b.ResistanceFormulation, b.ResistanceNumbers[0], b.ResistanceNumbers[4], b.Z[1] });
      // A section without an id reads back as an empty string.
      Assert.Equal("", c.XsId);
      Assert.Equal(new[] { -20.0, -10, 0, 10, 20, 30 }, c.X);
      Assert.Equal(new object[] { "TRIB1", 600.0, 4 }, new object[] { e.BranchName, e.Chainage, e.nP });
      Assert.Equal(new[] { 3, 8, 0, 20 }, e.Marker);
    }

    [Fact]
    public void Read_AcceptsLfAndReportsErrorsWithLineNumber()
    {
      string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
      Directory.CreateDirectory(dir);
      string[] lines = File.ReadAllLines(Path.Combine(_data, "sample_xns.txt"));
      // Joining with "\n" leaves no carriage returns, so the read must accept LF-only endings.
      File.WriteAllText(Path.Combine(dir, "lf.txt"), string.Join("\n", lines));
      lines[55] = "PROFILE        5";
      File.WriteAllText(Path.Combine(dir, "bad.txt"), string.Join("\n", lines));
      File.WriteAllText(Path.Combine(dir, "empty.txt"), "\n");
      MIKE11_XNS_raw_file f = new MIKE11_XNS_raw_file();
      f.Read(dir, "lf.txt");
      Assert.Equal(5, f.XSa.Length);
      f.Read(dir, "bad.txt");
      Assert.False(f.OkRead);
      Assert.Empty(f.XSa);
      Assert.Contains("Line 56 ", f.sMessages);
      f.Read(dir, "empty.txt");
      Assert.False(f.OkRead);
      f.Read(dir, "missing.txt");
      // sMessages is not cleared between reads, so three newlines are expected after the failing
      // reads.
      Assert.Equal(3, f.sMessages.Split('\n').Length - 1);
      Directory.Delete(dir, true);
    }
  }
}
