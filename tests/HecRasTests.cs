/*
 * Unit tests of the HEC-RAS geometry model. They cover junction reach lists, import of a MIKE 11
 * section, index lookups along a river, copying and insertion, output file naming, the
 * same-station report and the text written for each block.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace EvnoMex.Tests
{
  public class HecRasTests
  {
    static readonly string[] RA = { "A", "R0" };

    static HECRAS4p10_Xsection Xs(string river, double chainage, float station)
    {
      HECRAS4p10_Xsection x = new HECRAS4p10_Xsection(new[] { river, "R0" }, 0, -1);
      x.Chainage = chainage;
      x.fStation = station;
      // Invariant culture with "0.###" turns 1.5f into "1.5" and 2f into "2", as the written node
      // lines expect.
      x.sStation = station.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture);
      return x;
    }

    /// <summary>
    /// Marker masks use bit k-1 for marker k: 1 is marker 1, 8 is marker 4, 2 is marker 2, 16 is
    /// marker 5 and 4 is marker 3.
    /// </summary>
    static MIKE11_Xsection M11()
    {
      // Points 1..5 lie from marker 1 to marker 3; left bank at 20, right bank at 40, lowest at 30.
      return new MIKE11_Xsection
      {
        XsId = "S1", Chainage = 500, Datum = 100, nP = 7, ResistanceFormulation = 2, ResistanceNumbers = new double[] { 25, 0, 0, 0, 0 },
        X = new double[] { 0, 10, 20, 30, 40, 50, 60 }, Z = new double[] { 9, 5, 3, 1, 2, 6, 0.5 },
        R = new double[] { .03, .03, .03, .04, .04, .03, .03 }, Marker = new[] { 0, 1, 8, 2, 16, 4, 0 }
      };
    }

    [Fact]
    public void Junction_AddFindMerge()
    {
      HECRAS4p10_Junction j0 = new HECRAS4p10_Junction(), j1 = new HECRAS4p10_Junction();
      j0.AddDnRiverReaches(RA, 0);
      j0.AddUpRiverReaches(new[] { "B", "R0" }, 1);
      j1.AddUpRiverReaches(new[] { "B", "R0" }, 1);
      j1.AddUpRiverReaches(new[] { "C", "R0" }, 2);
      j1.AddDnRiverReaches(new[] { "D", "R0" }, 3);
      // Merging adds j1's reaches to j0: B, already upstream, is not repeated, so only C and D
      // join, with their indices.
      j0.MergeRiverReaches(j1);
      Assert.Equal(new[] { 1, 2 }, j0.UpRiverReachesIndex);
      Assert.Equal(new[] { 0, 3 }, j0.DnRiverReachesIndex);
      Assert.Equal("C", j0.UpRiverReaches[1][0]);
      Assert.Equal(1, j0.FindDnRiverReaches(3));
      Assert.Equal(-1, j0.FindUpRiverReaches(0));
      HECRAS4p10_Junction[] a = { j1, j0 };
      // Only the first 2 junctions are searched; false looks among downstream reaches and true
      // among upstream ones, so reach 0 is found downstream in j0 only, and a count of 1 leaves j0
      // out.
      Assert.Equal(1, HECRAS4p10_Junction.FindJunctionWithRiversReachesIndex(a, 2, 0, false));
      Assert.Equal(0, HECRAS4p10_Junction.FindJunctionWithRiversReachesIndex(a, 2, 2, true));
      Assert.Equal(-1, HECRAS4p10_Junction.FindJunctionWithRiversReachesIndex(a, 2, 0, true));
      Assert.Equal(-1, HECRAS4p10_Junction.FindJunctionWithRiversReachesIndex(a, 1, 0, false));
    }

    [Fact]
    public void Xsection_ImportRules()
    {
      MIKE11_Xsection m = M11();
      HECRAS4p10_Xsection x = Xs("A", 0, 0);
      // An empty string means no warning; with the third argument true only points 1 to 5, from
      // marker 1 to marker 3, are kept.
      Assert.Equal("", x.ImportFromMIKE11(m, 2, true));
      Assert.Equal(500, x.Chainage);
      Assert.Equal(new float[] { 10, 20, 30, 40, 50 }, x.StaE);
      // Elevations add the datum: 5 + 100 = 105.
      Assert.Equal(105, x.Elev[0]);
      Assert.Equal(new float[] { 20, 40 }, x.BankSta);
      Assert.Equal(60, x.StaBottom);
      Assert.False(x.okMannPerPoint);
      // The three Manning segments start at the first station and at the two banks; n = 0.04 here
      // equals 1 / 25, the first resistance number.
      Assert.Equal(new float[] { 10, 20, 40 }, x.MannSta);
      Assert.Equal(0.04f, x.MannN[2]);

      // All points: the lowest is the last one; formulation 0 is relative to 0.035.
      m.ResistanceFormulation = 0;
      x.ImportFromMIKE11(m, 1, false);
      Assert.Equal(7, x.nStaElev);
      Assert.Equal(60, x.StaBottom);
      Assert.Equal(0.035f * 25, x.MannN[0]);

      // Per point Manning n (formulation 1): one segment where n changes.
      m.ResistanceDistribution = 2;
      m.ResistanceFormulation = 1;
      // Per-point n changes at x = 30 (0.03 to 0.04) and at x = 50 (back to 0.03), so the segments
      // start at 0, 30 and 50.
      x.ImportFromMIKE11(m, 1, false);
      Assert.True(x.okMannPerPoint);
      Assert.Equal(3, x.nMann);
      Assert.Equal(new float[] { 0, 30, 50 }, new[] { x.MannSta[0], x.MannSta[1], x.MannSta[2] });
      Assert.Equal(new float[] { .03f, .04f, .03f }, new[] { x.MannN[0], x.MannN[1], x.MannN[2] });

      // Right bank marker missing: banks at the end points kept.
      m.Marker[4] = 0;
      x.ImportFromMIKE11(m, 1, true);
      // The banks fall back to the ends of the marker 1 to 3 range, stations 10 and 50.
      Assert.Equal(new float[] { 10, 50 }, x.BankSta);

      // Marker 3 before marker 1: no points, a warning.
      m.Marker = new[] { 0, 4, 0, 0, 0, 1, 0 };
      Assert.Contains("S1", x.ImportFromMIKE11(m, 1, true));
    }

    [Fact]
    public void Xsection_IndexLookupsInsertAndCopy()
    {
      HECRAS4p10_Xsection[] a = { Xs("A", 100, 0), Xs("A", 200, 0), Xs("B", 150, 0), Xs("A", 300, 0), null };
      // Nearest on river A around 250: 200 at index 1 upstream and 300 at index 3 downstream;
      // river B's entry is skipped.
      Assert.Equal(1, HECRAS4p10_Xsection.GetIndexUpM11chain("A", 250, a, 4));
      Assert.Equal(3, HECRAS4p10_Xsection.GetIndexDnM11chain("A", 250, a, 4));
      // Nothing on A lies below 100, and in the next call a count of 3 leaves index 3 out of the
      // search.
      Assert.Equal(-1, HECRAS4p10_Xsection.GetIndexUpM11chain("A", 100, a, 4));
      Assert.Equal(-1, HECRAS4p10_Xsection.GetIndexDnM11chain("A", 250, a, 3));
      Assert.Equal(2, HECRAS4p10_Xsection.GetIndexDnM11chain("B", 100, a, 4));

      // Changes to the copy's names and lengths leave the original untouched, so Copy duplicates
      // those arrays.
      HECRAS4p10_Xsection c = a[1].Copy();
      c.ImportFromMIKE11(M11(), 1, false);
      c.RiverReachNames[0] = "Z";
      c.DnLengths[0] = 5;
      Assert.Equal("A", a[1].RiverReachNames[0]);
      Assert.Equal(0, a[1].DnLengths[0]);
      int n = 4;
      // Inserting at 1 shifts entries 1 to 3 one place right into the spare null slot and raises
      // the count to 5.
      HECRAS4p10_Xsection.InsertCrossSection(a, ref n, c, 1);
      Assert.Equal(5, n);
      Assert.Same(c, a[1]);
      Assert.Equal(300, a[4].Chainage);
      Assert.Equal(200, a[2].Chainage);
    }

    static string TempDir()
    {
      string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
      Directory.CreateDirectory(dir);
      return dir;
    }

    [Fact]
    public void File_NextNameAndSameStation()
    {
      HECRAS4p10_File f = new HECRAS4p10_File { FilePath = TempDir(), FileName = "a_nwk11.g99" };
      // A free name is returned unchanged; taken names get _1, _2 and so on before the extension.
      Assert.Equal("a_nwk11.g99", f.FindNextAvailableFileName());
      File.WriteAllText(Path.Combine(f.FilePath, "a_nwk11.g99"), "");
      File.WriteAllText(Path.Combine(f.FilePath, "a_nwk11_1.g99"), "");
      Assert.Equal("a_nwk11_2.g99", f.FindNextAvailableFileName());

      f.Xsections = new[] { Xs("A", 0, 5), Xs("A", 0, 4), Xs("B", 0, 4) };
      f.nXsections = 3;
      f.InStructs = new[] { new HECRAS4p10_InStruct(RA, 0, -1) { sStation = "5" } };
      // With nInStructs still 0 the structure is not counted, and stations 5 and 4 on A and 4 on B
      // each hold one feature.
      Assert.Equal("", f.ReportFeaturesAtSameStation());
      f.nInStructs = 1;
      Assert.Equal("   A,R0,5: 2 features" + Environment.NewLine, f.ReportFeaturesAtSameStation());
    }

    [Fact]
    public void File_WriteBlocks()
    {
      HECRAS4p10_File f = new HECRAS4p10_File { FilePath = TempDir(), FileName = "g.g01", GeomTitle = "T", nRiverReaches = 1, nJunctions = 1, nXsections = 2 };
      f.RiverReaches = new[] { new HECRAS4p10_RiverReach { Names = RA, nVertices = 3, Vertices = PointL1D.GetPointLArray(new double[] { 0, 10, 20.5 }, new double[] { 5, 2, -1 }) } };
      // The rectangle is min X, max X, max Y, min Y of the vertices: 0, 20.5, 5, -1.
      f.EvalViewingRectangle();
      HECRAS4p10_Junction j = new HECRAS4p10_Junction { Name = "J000", Desc = "J000, 0 , 0 ,-1 ,0", XY = new double[] { 20.5, -1 }, LengthAcross = new float[] { 12.5f } };
      j.AddUpRiverReaches(RA, 0);
      j.AddDnRiverReaches(new[] { "B", "R0" }, 1);
      f.Junctions = new[] { j };
      MIKE11_Xsection m = M11();
      f.Xsections = new[] { Xs("A", 0, 1.5f), Xs("A", 0, 2) };
      f.Xsections[0].ImportFromMIKE11(m, 1, true);
      f.Xsections[1].ImportFromMIKE11(m, 1, false);
      f.Xsections[1].Desc = "S1";
      f.Xsections[1].DnLengths = new float[] { 500, 500, 500 };
      // Write returns an empty string on success and a message on failure.
      Assert.Equal("", f.Write(false));

      string text = File.ReadAllText(Path.Combine(f.FilePath, f.FileName));
      Assert.DoesNotContain("\n", text.Replace("\r\n", ""));
      string[] l = text.Split(new[] { "\r\n" }, StringSplitOptions.None);
      Assert.Equal(new[] { "Geom Title=T", "Program Version=4.10", "Viewing Rectangle= 0 , 20.5 , 5 , -1 ", "" }, l.Take(4));
      // Junction names are padded to 16 characters, and Junc L&A starts with the 12.5 length
      // across.
      Assert.Equal(new[] { "Junct Name=J000            ", "Junct Desc=J000, 0 , 0 ,-1 ,0", "Junct X Y & Text X Y=20.5,-1,20.5,-1",
                           "Up River,Reach=A               ,R0              ", "Dn River,Reach=B               ,R0              ", "Junc L&A=12.5,0", "" }, l.Skip(4).Take(7));
      // Vertices are written two per line in 16-wide fields; the reach text sits at (10, 2), the
      // middle of the three vertices.
      Assert.Equal(new[] { "River Reach=A               ,R0              ", "Reach XY= 3 ",
                           "               0               5              10               2", "            20.5              -1",
                           "Rch Text X Y=10,2", "Reverse River Text= 0 ", "" }, l.Skip(11).Take(7));
      // Upstream section (station 2) first.
      Assert.Equal(new[] { "Type RM Length L Ch R = 1 ,2       ,500,500,500", "BEGIN DESCRIPTION:", "S1", "END DESCRIPTION:", "#Sta/Elev= 7 ",
                           "       0     109      10     105      20     103      30     101      40     102", "      50     106      60   100.5",
                           "#Mann= 3 , 0 , 0 ", "       0     .04       0      20     .04       0      40     .04       0",
                           "Bank Sta=20,40", "XS Rating Curve= 0 ,0", "Exp/Cntr=0.3,0.1", "" }, l.Skip(18).Take(13));
      // The station 1.5 section follows, with lengths 0 because its DnLengths were never set.
      Assert.Equal("Type RM Length L Ch R = 1 ,1.5     ,0,0,0", l[31]);
      // The file closes with the user reach order block, naming the one reach.
      Assert.Equal(new[] { "Use User Specified Reach Order=0", "User Specified Reach Order=A               ,R0              ", "GIS Ratio Cuts To Invert=-1", "" }, l.Skip(l.Length - 4));

      f.FilePath = Path.Combine(f.FilePath, "missing");
      // A missing folder makes Write return a message instead of throwing.
      Assert.NotEqual("", f.Write(false));
      // A folder with the file's name in its place also makes Write return a message.
      Directory.CreateDirectory(Path.Combine(f.FilePath, f.FileName));
      Assert.NotEqual("", f.Write(false));
    }
  }
}
