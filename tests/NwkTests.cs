/*
 * Tests that read a MIKE11 network file from the test data folder, turn it into branch and
 * structure arrays with ToArrays, and split branches where tributaries join. ReadSample reads the
 * same file twice on one instance before ToArrays, so the exact counts and Single asserts below
 * also show that a repeated Read does not pile up entries. The last test measures along branch
 * polylines, whose stored chainages differ from the drawn lengths.
 */
using System;
using System.IO;
using Xunit;

namespace EvnoMex.Tests
{
  public class NwkTests
  {
    /// <summary>
    /// Resolved against the test run's base directory, so the sample files must sit in a data
    /// folder next to the test binary.
    /// </summary>
    static readonly string DataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

    static MIKE11_NWK_file ReadSample()
    {
      MIKE11_NWK_file nw = new MIKE11_NWK_file();
      nw.Read(DataDir, "sample.nwk11");
      // The second Read on the same instance is deliberate: with entries doubled, the three-branch
      // and Single asserts would fail.
      nw.Read(DataDir, "sample.nwk11");
      nw.ToArrays(true, false);
      return nw;
    }

    [Fact]
    public void Read_Sample_BranchesAndStructures()
    {
      MIKE11_NWK_file nw = ReadSample();
      Assert.True(nw.OkRead, nw.sMessages);
      Assert.Equal(new[] { "MAIN", "TRIB1", "TRIB2" }, Array.ConvertAll(nw.brA, b => b.Name));
      MIKE11_Branch main = nw.brA[0], trib1 = nw.brA[1];
      // Tuples compare by value field by field, so one assert covers several fields.
      Assert.Equal(("TOPO", 3000.0), (main.TopoId, main.ChainDn));
      Assert.Equal(new double[] { 0, 500, 1500, 2400, 3000 }, main.PointChain);
      Assert.Equal(new double[] { 0, 600, 600, 1400, 1400 }, main.PointX);
      Assert.False(main.OkConnUp || main.OkConnDn || trib1.OkConnUp);
      Assert.True(trib1.OkConnDn && trib1.BranchNameConnDn == "MAIN" && trib1.BranchChainConnDn == 1500);
      Assert.True(nw.brA[2].OkConnDn && nw.brA[2].BranchChainConnDn == 0);

      MIKE11_Weir w = Assert.Single(nw.wA);
      Assert.Equal(("MAIN", 2200.0, "W1", 0, 0), (w.branchName, w.chainage, w.label, w.weirType, w.geometryType));
      Assert.Equal(new[] { 10.5, 11.2, 12 }, w.levels);
      Assert.Equal(new double[] { 4, 8, 12 }, w.widths);
      MIKE11_Culvert c = Assert.Single(nw.cA);
      Assert.Equal(("C1", 2600.0, 9.8, 12.0, 0.015, 1, 0), (c.label, c.chainage, c.invertUp, c.length, c.manningN, c.nCulverts, c.geometryType));
      Assert.Equal((2.5, 1.8, 0, 8), (c.rectWidth, c.rectHeight, c.levels.Length, c.headLossFactors.Length));
      MIKE11_Bridge b = Assert.Single(nw.bA);
      Assert.Equal(("MAIN", 800.0, "B1", 8, 14.5, 10.0, 13.2), (b.branchName, b.chainage, b.label, b.bridgeType, b.levelTop, b.overflowLength, b.levelBottom));
      Assert.Equal(new double[] { 0, 2, 8, 10 }, b.xUp);
      Assert.Equal((10.5, 4, 0), (b.zUp[1], b.rUp.Length, b.xDn.Length));
      MIKE11_ControlStr cs = Assert.Single(nw.csA);
      Assert.Equal(("TRIB1", 500.0, "CS1", 1, 2, 3.0, 10.2), (cs.branchName, cs.chainage, cs.label, cs.gateType, cs.nGates, cs.gateWidth, cs.sillLevel));
      Assert.Equal((12.5, 2.5, 1.0), (cs.maxLevel, cs.gateHeight, cs.radialGateParam[3]));
      MIKE11_Pump p = Assert.Single(nw.pA);
      Assert.Equal(("P1", 1200.0, 0, 11.5, 10.8, 1.5, 0), (p.label, p.chainage, p.pumpType, p.startLevel, p.stopLevel, p.discharge, p.Q.Length));

      // With the first flag false the weir array comes out empty, so that flag governs the
      // structure arrays.
      nw.ToArrays(false, false);
      Assert.Empty(nw.wA);
    }

    [Fact]
    public void Read_LinkChannelAndBrokenFiles()
    {
      string text = File.ReadAllText(Path.Combine(DataDir, "sample.nwk11"));
      string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
      Directory.CreateDirectory(dir);
      MIKE11_NWK_file nw = new MIKE11_NWK_file();
      // Changing the last field of the line ending "0, 800, 0, 100, 0" makes ToArrays(true, false)
      // keep two branches and name TRIB2 in the messages, while ToArrays(true, true) keeps all
      // three.
      File.WriteAllText(Path.Combine(dir, "a.nwk11"), text.Replace("0, 800, 0, 100, 0", "0, 800, 0, 100, 1"));
      nw.Read(dir, "a.nwk11");
      nw.ToArrays(true, false);
      Assert.Equal(2, nw.brA.Length);
      Assert.Contains("TRIB2", nw.sMessages);
      nw.ToArrays(true, true);
      Assert.Equal(3, nw.brA.Length);

      // Each case holds the text to find, its replacement, and a fragment the failed read must
      // leave in sMessages.
      string[][] cases =
      {
        new[] { "[MIKE_11_Network_editor]", "[Other]", "MIKE_11_Network_editor" },
        new[] { "EndSect  // MIKE_11_Network_editor", "", "not closed" },
        new[] { "[branch]", "[link]", "no branch" },
        new[] { "points = 6, 7", "points = 6, 17", "17" },
      };
      foreach (string[] k in cases)
      {
        File.WriteAllText(Path.Combine(dir, "a.nwk11"), text.Replace(k[0], k[1]));
        // Cleared before each read so Contains sees only the message of this broken file.
        nw.sMessages = "";
        nw.Read(dir, "a.nwk11");
        Assert.False(nw.OkRead);
        Assert.Contains(k[2], nw.sMessages);
      }
      nw.sMessages = "";
      nw.Read(dir, "missing.nwk11");
      Assert.False(nw.OkRead);
      Assert.NotEqual("", nw.sMessages);
      Directory.Delete(dir, true);
    }

    [Fact]
    public void SubDivide_SplitsMainAtTributary_PolylinesFollowChainage()
    {
      MIKE11_Branch[] brA = ReadSample().brA;
      MIKE11_Branch[] brB = MIKE11_Branch.SubDivideBranchesInBreaks(brA, 0.005, 10, out int[] iStack, out int[] iReach, out double[] sOffsetPnt);
      Assert.Equal(new[] { "MAIN", "MAIN", "TRIB1", "TRIB2" }, Array.ConvertAll(brB, b => b.Name));
      Assert.Equal(new[] { 0, 0, 1, 2 }, iStack);
      Assert.Equal(new[] { 0, 1, 0, 0 }, iReach);
      Assert.Equal(new double[] { 3000, 3000, 1000, 800 }, sOffsetPnt);
      // MAIN is cut at 1500 where TRIB1 joins, and its second piece starts at 1510, the 10 passed
      // above. The pieces point at each other: the first connects downstream to MAIN 1510, the
      // second upstream to MAIN 1500.
      Assert.Equal((0.0, 1500.0, false, true, "MAIN", 1510.0), (brB[0].ChainUp, brB[0].ChainDn, brB[0].OkConnUp, brB[0].OkConnDn, brB[0].BranchNameConnDn, brB[0].BranchChainConnDn));
      Assert.Equal((1510.0, 3000.0, true, false, "MAIN", 1500.0), (brB[1].ChainUp, brB[1].ChainDn, brB[1].OkConnUp, brB[1].OkConnDn, brB[1].BranchNameConnUp, brB[1].BranchChainConnUp));
      // 1505 falls in the gap between 1500 and 1510, so no piece matches; 1500.004 is within 0.005
      // of piece 0's end.
      Assert.Equal(-1, MIKE11_Branch.FindBranchNameIndex(brB, "MAIN", 1505, 0.005));
      Assert.Equal(0, MIKE11_Branch.FindBranchNameIndex(brB, "MAIN", 1500.004, 0.005));
      // Matching here ignores case ("main") and accepts 1509.996 within 0.005 of piece 1's start.
      Assert.Equal(1, MIKE11_Branch.FindBranchNameIndex(brB, new MIKE11_Xsection { BranchName = "main", Chainage = 1509.996 }, 0.005));

      // Stored chainages (0, 500, 1500, 2400, 3000) differ from the lengths (600, 800, 800, 600).
      brA[0].EvalPolyline();
      // The perimeter adds the drawn lengths 600 + 800 + 800 + 600 = 2800, not the stored end
      // chainage 3000.
      Assert.Equal((5, 2800.0), (brA[0].nP, brA[0].perimeter));
      // Chainage 2000 is 500/900 of the way from stored 1500 to 2400, so it lands that fraction
      // along the 800-long segment that starts at perimeter 1400.
      Assert.Equal(1400 + 500.0 / 900 * 800, brA[0].GetPerimeterFromChainage(2000), 6);
      PointL pt = brA[0].GetPointFromChainage(2000, out double s);
      Assert.Equal(600 + 500.0 / 900 * 800, pt.X, 6);
      Assert.Equal((800.0, brA[0].GetPerimeterFromChainage(2000)), (pt.Y, s));
      brB[0].EvalPolyline();
      // The first piece ends at chainage 1500, the third point, so it keeps 3 points and a
      // perimeter of 600 + 800.
      Assert.Equal((3, 1400.0, 600.0, 800.0), (brB[0].nP, brB[0].perimeter, brB[0].Px[2], brB[0].Py[2]));
      brB[1].EvalPolyline();
      Assert.Equal(3, brB[1].nP);
      // The second piece starts 10 chainage units past 1500, which moves its first point and
      // shortens its perimeter by 10/900 of 800, about 8.89.
      Assert.Equal(600 + 10.0 / 900 * 800, brB[1].Px[0], 6);
      Assert.Equal(1400 - 10.0 / 900 * 800, brB[1].perimeter, 6);
      Assert.Equal(800 - 10.0 / 900 * 800, brB[1].GetPerimeterFromChainage(2400), 6);
    }
  }
}
