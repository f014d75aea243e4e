/*
 * Tests that convert MIKE11 bridges, culverts, weirs, control gates and pumps into HEC-RAS node
 * objects and compare the text each Write produces, line by line. Lines writes a node through a
 * StringWriter and splits the result, and Sub cuts a block of those lines. Several tests call
 * ImportFromMIKE11 more than once on one node to check that gates and culvert groups merge.
 * RedefineCenterlines runs before Write where openings or barrels must be laid out side by side.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace EvnoMex.Tests
{
  public class StructureTests
  {
    static readonly string[] Names = { "RIVER", "REACH" };

    static string[] Lines(HECRAS4p10_Node node)
    {
      // A fixed "\n" NewLine makes Split('\n') yield the same lines on every platform; the final
      // newline leaves an empty last element.
      StringWriter sw = new StringWriter { NewLine = "\n" };
      node.Write(sw);
      return sw.ToString().Split('\n');
    }

    /// <summary>
    /// Returns elements a up to but not including b.
    /// </summary>
    static string[] Sub(string[] l, int a, int b)
    {
      return l.Skip(a).Take(b - a).ToArray();
    }

    [Fact]
    public void Bridge_WritesDeckAndFillsTheTwoSections()
    {
      MIKE11_Bridge br = new MIKE11_Bridge
      {
        bridgeType = 8, overflowLength = 10, levelTop = 8, levelBottom = 6,
        xUp = new double[] { 0, 5, 10 }, zUp = new double[] { 5, 1, 5 }, rUp = new double[] { 1, 1, 2 },
        xDn = new double[] { 0, 4 }, zDn = new double[] { 3, 2 }, rDn = new double[] { 1, 1 }
      };
      HECRAS4p10_Bridge b = new HECRAS4p10_Bridge(Names, 0, -1) { sStation = "100", Desc = "BR1" };
      HECRAS4p10_Xsection up = new HECRAS4p10_Xsection(Names, 0, -1), dn = new HECRAS4p10_Xsection(Names, 0, -1);
      Assert.Equal("", b.ImportFromMIKE11(br, 4, 30, up, 50, dn));
      string[] l = Lines(b);
      Assert.Equal("Type RM Length L Ch R = 3 ,100     ,,,", l[0]);
      Assert.Equal("BR1", l[2]);
      Assert.Equal("0,40,2.88,0, 2, 2, , , 0.98, 0, 0,0,,", l[6]);
      // The deck rows read station 40, high chord 32 and low chord 24. These are overflowLength
      // 10, levelTop 8 and levelBottom 6, each times 4, the second argument of the import.
      Assert.Equal(new[] { "       0      40", "      32      32", "      24      24" }, Sub(l, 7, 10));
      // The upstream and downstream deck blocks are expected to be identical.
      Assert.Equal(Sub(l, 7, 10), Sub(l, 10, 13));
      Assert.Equal("", l[l.Length - 2]);
      // The upstream section keeps the raw xUp and zUp values, while fElev records the factor 4.
      Assert.Equal(new float[] { 0, 5, 10 }, up.StaE);
      Assert.Equal(new float[] { 5, 1, 5 }, up.Elev);
      Assert.Equal(new float[] { 0, 10 }, up.BankSta);
      Assert.Equal(new float[] { 0, 10 }, up.MannSta);
      // The roughness values are rUp {1, 1, 2} times 0.035, with the equal neighbours merged,
      // leaving changes only at stations 0 and 10.
      Assert.Equal(new float[] { 0.035f, 0.07f }, up.MannN);
      Assert.True(up.okMannPerPoint && up.nMann == 2 && up.nStaElev == 3 && up.fElev == 4);
      // The lowest upstream point is x = 5, and 5 × 4 = 20; downstream the lowest is x = 4, giving
      // 16.
      Assert.Equal(20, up.StaBottom);
      Assert.Equal(new float[] { 40, 40, 40 }, up.DnLengths);
      Assert.Equal(new float[] { 0, 4 }, dn.StaE);
      Assert.Equal(16, dn.StaBottom);
      Assert.Equal(new float[] { 30, 30, 30 }, dn.DnLengths);

      // No opening rows and another type: both warnings, sections without points.
      up = new HECRAS4p10_Xsection(Names, 0, -1);
      // An empty bridge of type 1 yields both warnings and leaves the section without points.
      string s = new HECRAS4p10_Bridge(Names, 0, -1).ImportFromMIKE11(new MIKE11_Bridge { bridgeType = 1 }, 1, 0, up, 0, dn);
      Assert.Contains("opening profile not found", s);
      Assert.Contains("only the geometry", s);
      Assert.Equal(0, up.nStaElev);
    }

    [Fact]
    public void Culvert_MergesGroupsSpreadsBarrelsAndShiftsDistance()
    {
      HECRAS4p10_Culvert c = new HECRAS4p10_Culvert(Names, 0, -1) { sStation = "50" };
      MIKE11_Culvert box = new MIKE11_Culvert { geometryType = 0, rectWidth = 2, rectHeight = 1.5, length = 20, manningN = 0.013, invertUp = 10, invertDn = 9.8, headLossFactors = new double[] { 0.5, 1 } };
      MIKE11_Culvert pipe = new MIKE11_Culvert { geometryType = 1, diameter = 1, nCulverts = 2, length = 10, manningN = 0.02, invertUp = 11, invertDn = 11, headLossFactors = new double[] { 0.4, 1 } };
      // Both imports go into one node: nCulverts counts the two groups, and nMultBaCulv counts the
      // pipe group, which has two barrels.
      Assert.Equal("", c.ImportFromMIKE11(box, 1, 50, 60, 50));
      Assert.Equal("", c.ImportFromMIKE11(pipe, 1, 50, 60, 50));
      Assert.Equal(2, c.nCulverts);
      Assert.Equal(1, c.nMultBaCulv);
      c.RedefineCenterlines();
      c.addUpstreamDistance(5);
      string[] l = Lines(c);
      // The first field is 45, the station distance 50 less the 5 passed to addUpstreamDistance;
      // the pipe line below still ends with 50.
      Assert.Equal("45,20,1.44,0, 2, 2, , , 0.98, 0, 0,0,,", l[3]);
      Assert.Equal(new[] { "      48      52", "      12      12", "      12      12" }, Sub(l, 4, 7));
      Assert.Equal("Culvert=2,1.5,2,20,0.013,0.5,1,8,1,10,49,9.8,59,Culvert #1  , 0 ,45", l[12]);
      Assert.Equal("Multiple Barrel Culv=1,1,,10,0.02,0.4,1,1,1,11,11, 2,Culvert #2  , 0 ,50", l[13]);
      // After RedefineCenterlines the two pipe barrels sit one unit apart, centred at 50.5 and
      // 51.5 upstream and at 60.5 and 61.5 downstream.
      Assert.Equal("    50.5    60.5    51.5    61.5", l[14]);
      Assert.Equal("BC Design=,, 0 ,, 0 ,,,,,,", l[15]);
      Assert.Equal(0, HECRAS4p10_Culvert.GetIndexUpM11chain("RIVER", 0.5, 1, new[] { c }, 1));
      // A river name that matches no node gives -1.
      Assert.Equal(-1, HECRAS4p10_Culvert.GetIndexUpM11chain("OTHER", 0, 1, new[] { c }, 1));

      // A level-width geometry becomes a box of the widest width and full height, with a warning.
      MIKE11_Culvert lw = new MIKE11_Culvert { geometryType = 2, levels = new double[] { 1, 3 }, widths = new double[] { 4, 2 }, headLossFactors = new double[2] };
      HECRAS4p10_Culvert c2 = new HECRAS4p10_Culvert(Names, 0, -1);
      Assert.Contains("box", c2.ImportFromMIKE11(lw, 1, 0, 0, 0));
      // Span takes the widest width 4, and Rise the level range 3 − 1 = 2.
      Assert.Equal(4, c2.Groups[0].Span);
      Assert.Equal(2, c2.Groups[0].Rise);
    }

    [Fact]
    public void Weir_ProfileFromLevelWidthOrSection()
    {
      MIKE11_Weir w = new MIKE11_Weir { weirType = 0, levels = new double[] { 10, 12 }, widths = new double[] { 4, 10 } };
      HECRAS4p10_InStruct ins = new HECRAS4p10_InStruct(Names, 0, -1) { sStation = "7" };
      // Each width is split evenly about station 0: width 4 at level 10 gives ±2, and width 10 at
      // level 12 gives ±5, producing the four profile pairs below.
      Assert.Equal("", ins.ImportFromMIKE11(w, null, 1));
      // Set by hand so the first field of the parameter line reads 6.
      ins.WeirParam[0] = 6;
      string[] l = Lines(ins);
      Assert.Equal(new[] { "Type RM Length L Ch R = 5 ,7       ,,,", "IW Pilot Flow=0", "#Inline Weir SE= 4 ",
        "      -5      12      -2      10       2      10       5      12",
        "IW Dist,WD,Coef,Skew,MaxSub,Min_El,Is_Ogee,SpillHt,DesHd", "6,0.3048,1.44,0,0.98,, 0 ,,,0,0,", "", "" }, l);

      // Formula 1 keeps its coefficient (x sqrt(fElev)); the section profile adds DATUM; US units.
      MIKE11_Xsection xs = new MIKE11_Xsection { Datum = 1, nP = 2, X = new double[] { 0, 1 }, Z = new double[] { 2, 3 } };
      ins = new HECRAS4p10_InStruct(Names, 0, -1);
      Assert.Equal("", ins.ImportFromMIKE11(new MIKE11_Weir { weirType = 2, geometryType = 1, formulaParam = new double[] { 0, 0, 1, 0, 0 } }, xs, 4));
      // Section X {0, 1} times 4 gives {0, 4}; Z {2, 3} plus Datum 1 times 4 gives {12, 16};
      // coefficient 1 × sqrt(4) = 2.
      Assert.Equal(new float[] { 0, 4 }, ins.StaE);
      Assert.Equal(new float[] { 12, 16 }, ins.Elev);
      Assert.Equal(2, ins.WeirParam[2]);
      Assert.Equal(0.3048f * 4, ins.WeirParam[1]);

      // Type 3 without a section gives both the broad-crested warning and the empty-profile
      // warning.
      string s = new HECRAS4p10_InStruct(Names, 0, -1).ImportFromMIKE11(new MIKE11_Weir { weirType = 3, geometryType = 1 }, null, 1);
      Assert.Contains("broad crested", s);
      Assert.Contains("profile is left empty", s);
    }

    [Fact]
    public void Gates_MergeIntoWeirSpreadAndMakeACrestWhenNoWeir()
    {
      MIKE11_ControlStr sluice = new MIKE11_ControlStr { gateType = 1, nGates = 2, gateWidth = 3, sillLevel = 10, maxLevel = 13 };
      MIKE11_ControlStr radial = new MIKE11_ControlStr { gateType = 3, nGates = 1, gateWidth = 2, sillLevel = 9, gateHeight = 4, radialGateParam = new double[] { 0, 0, 0, 5 } };
      HECRAS4p10_InStruct ins = new HECRAS4p10_InStruct(Names, 0, -1);
      ins.ImportFromMIKE11(new MIKE11_Weir { levels = new double[] { 12 }, widths = new double[] { 20 } }, null, 1);
      Assert.Equal("", ins.ImportFromMIKE11(sluice, 1, 0));
      Assert.Equal("", ins.ImportFromMIKE11(radial, 1, 0));
      // The two sluice openings and the one radial opening add up to 3 gates.
      Assert.Equal(3, ins.nGates);
      ins.RedefineCenterlines();
      string[] l = Lines(ins);
      Assert.Equal("Gate #1     ,3,3,10,0.6,0,1,0.5, 0 ,1.44, 0 ,,, 2 ,0,0.8, 0 ,0.6,,0,0,0, 0 ", l[7]);
      // Openings are laid edge to edge across 3 + 3 + 2 = 8, from −4 to 4: the sluices are centred
      // at −2.5 and 0.5 and the radial at 3. Gate #1's height 3 is maxLevel 13 less sill 10.
      Assert.Equal("    -2.5      .5", l[8]);
      Assert.Equal("Gate #2     ,2,4,9,0.8,0.16,0.72,0.62, 1 ,1.44, 0 ,,, 1 ,5,0.8, 0 ,0.8,,0,0,0, 0 ", l[10]);
      Assert.Equal("       3", l[11]);
      // The weir crest keeps its width of 20 about 0, unchanged by the gates.
      Assert.Equal(new float[] { -10, 10 }, ins.StaE);

      // Gates alone: crest at their top across their span, following the spreading.
      ins = new HECRAS4p10_InStruct(Names, 0, -1);
      ins.ImportFromMIKE11(sluice, 1, 100);
      // With no weir, the crest spans the two 3-wide sluices about station 100 at their maxLevel
      // 13.
      Assert.Equal(new float[] { 97, 103 }, ins.StaE);
      Assert.Equal(new float[] { 13, 13 }, ins.Elev);
      Assert.Equal(1.44f, ins.WeirParam[2]);
      Assert.Contains("overflow", ins.ImportFromMIKE11(new MIKE11_ControlStr { gateType = 0, gateWidth = 2, gateHeight = 5, sillLevel = 10 }, 1, 100));
      ins.RedefineCenterlines();
      Assert.Equal(new float[] { 96, 104 }, ins.StaE);
      // Adding the 2-wide overflow gate widens the crest to 8 (96 to 104) and raises it to that
      // gate's top, sill 10 plus height 5.
      Assert.Equal(new float[] { 15, 15 }, ins.Elev);
    }

    [Fact]
    public void Pump_FixedDischargeAndTable()
    {
      HECRAS4p10_Pump p = new HECRAS4p10_Pump { Name = "P1" };
      // The header, From and To fields are filled by hand so Write has every field it prints.
      p.PS_Header[0] = "P1";
      p.PS_Header[1] = p.PS_Header[5] = "1";
      p.PS_Header[2] = p.PS_Header[6] = "2";
      p.PS_From = new[] { "RIVER", "REACH", "200", null, "0" };
      p.PS_To = new[] { "RIVER", "REACH", "100", null, "0" };
      // With factor 3.28084, levels 1 and 0.5 become 3.28084 and 1.64042, and discharge 1 becomes
      // 35.31467, about the factor cubed.
      Assert.Equal("", p.ImportFromMIKE11(new MIKE11_Pump { pumpType = 0, startLevel = 1, stopLevel = 0.5, discharge = 1 }, 3.28084f));
      string[] l = Lines(p);
      // The HQ rows are 8-character fields, so filled numbers run together: 0 with 35.31467, then
      // 328.084 with 35.31467, a flat table at the fixed discharge.
      Assert.Equal(new[] { "Pump Station=P1              ,1,2,,,1,2",
        "Pump Station From=RIVER           ,REACH           ,200     ,                ,0",
        "Pump Station To=RIVER           ,REACH           ,100     ,                ,0",
        "Pump Station Reference=                ,                ,        ,                ,",
        "Pump Station Group=Group #1        ,False,,",
        "Pump Station Group Pump=P1              ,3.28084,1.64042",
        "Pump Station Group HQ= 2 ",
        "       035.31467 328.08435.31467", "", "" }, l);

      p.ImportFromMIKE11(new MIKE11_Pump { pumpType = 1, dH = new double[] { 0, 2 }, Q = new double[] { 0.8, 0.5 } }, 1);
      l = Lines(p);
      // A table pump with factor 1 writes its dH and Q pairs unchanged, with leading zeros dropped
      // (".8").
      Assert.Equal(new[] { "Pump Station Group HQ= 2 ", "       0      .8       2      .5" }, Sub(l, 6, 8));
    }
  }
}
