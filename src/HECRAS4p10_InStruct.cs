using System;
using System.IO;
using System.Linq;

namespace EvnoMex
{
  /// <summary>
  /// A HEC-RAS inline structure (node type 5): a weir profile and gate groups (output units). Gates get
  /// the usual HEC-RAS coefficients: sluice 0.6 with exponents 0, 1, 0.5; radial 0.8 with 0.16, 0.72, 0.62.
  /// </summary>
  public class HECRAS4p10_InStruct : HECRAS4p10_Node
  {
    /// <summary>One gate group: type 0 sluice or 1 radial, size, sill, opening centreline stations.</summary>
    public class Gate
    {
      public int Type;
      public float Width, Height, Invert, WeirCoef, Trunnion;
      public float[] Sta;
    }
    /// <summary>IW line: Dist, width, coefficient, skew, max submergence, min elevation, is-ogee, spillway height, design head.</summary>
    public float[] WeirParam = new float[9];
    public int nStaElev;
    public float[] StaE = new float[0];
    public float[] Elev = new float[0];
    /// <summary>Number of gate openings of all groups.</summary>
    public int nGates;
    public Gate[] Gates = new Gate[0];
    /// <summary>The weir profile was made from the gates (crest at their top across their span).</summary>
    bool _okGateCrest;

    public HECRAS4p10_InStruct(string[] riverReachNames, int kRiverReaches, int kXsection) : base(riverReachNames, kRiverReaches, kXsection) { }

    void SetWeirDefaults(float fElev)
    {
      WeirParam[1] = 0.3048f * fElev;
      WeirParam[2] = 1.44f * (float)Math.Sqrt(fElev);
      WeirParam[4] = 0.98f;
    }

    /// <summary>
    /// Weir profile from the level-width table (symmetric about station 0) or from xsUp's points.
    /// </summary>
    public string ImportFromMIKE11(MIKE11_Weir w, MIKE11_Xsection xsUp, float fElev)
    {
      string s = "";
      SetWeirDefaults(fElev);
      if (w.weirType == 2)
        WeirParam[2] = (float)(w.formulaParam[2] * Math.Sqrt(fElev));
      else if (w.weirType != 0)
        s = "weir type " + w.weirType + " converted as a broad crested weir";
      if (w.geometryType == 0)
      {
        int n = w.levels.Length;
        nStaElev = 2 * n;
        StaE = new float[2 * n];
        Elev = new float[2 * n];
        for (int i = 0; i < n; i++)
        {
          StaE[n + i] = (float)(w.widths[i] / 2) * fElev;
          StaE[n - 1 - i] = -StaE[n + i];
          Elev[n + i] = Elev[n - 1 - i] = (float)w.levels[i] * fElev;
        }
      }
      else if (xsUp == null)
        s += (s.Length > 0 ? "; " : "") + "no cross section for the weir profile, the profile is left empty";
      else
      {
        nStaElev = xsUp.nP;
        StaE = xsUp.X.Select(x => (float)x * fElev).ToArray();
        Elev = xsUp.Z.Select(z => (float)(z + xsUp.Datum) * fElev).ToArray();
      }
      return s;
    }

    /// <summary>
    /// Adds one gate group, its openings side by side about staCentre.
    /// </summary>
    public string ImportFromMIKE11(MIKE11_ControlStr cs, float fElev, float staCentre)
    {
      string s = "";
      Gate g = new Gate { Width = (float)cs.gateWidth * fElev, Invert = (float)cs.sillLevel * fElev, WeirCoef = 1.44f * (float)Math.Sqrt(fElev) };
      g.Height = (float)(cs.gateHeight > 0 ? cs.gateHeight : cs.maxLevel - cs.sillLevel) * fElev;
      if (cs.gateType == 3)
      {
        g.Type = 1;
        g.Trunnion = (float)cs.radialGateParam[3] * fElev;
      }
      else if (cs.gateType == 0 || cs.gateType == 2)
        s = (cs.gateType == 0 ? "overflow" : "discharge") + " gate converted as a sluice gate";
      g.Sta = new float[cs.nGates];
      HECRAS4p10_Culvert.Spread(new[] { g.Sta }, new[] { g.Width }, staCentre);
      Array.Resize(ref Gates, Gates.Length + 1);
      Gates[Gates.Length - 1] = g;
      nGates += cs.nGates;
      if (nStaElev == 0)
      {
        _okGateCrest = true;
        if (WeirParam[1] == 0) // no weir imported
          SetWeirDefaults(fElev);
      }
      if (_okGateCrest)
        SetGateCrest();
      return s;
    }

    void SetGateCrest()
    {
      float a = Gates.Min(g => g.Sta.Min() - g.Width / 2);
      float b = Gates.Max(g => g.Sta.Max() + g.Width / 2);
      float z = Gates.Max(g => g.Invert + g.Height);
      nStaElev = 2;
      StaE = new float[] { a, b };
      Elev = new float[] { z, z };
    }

    /// <summary>
    /// Lays the openings of all groups side by side, one gate width apart, about the first group's centre.
    /// </summary>
    public void RedefineCenterlines()
    {
      HECRAS4p10_Culvert.Spread(Gates.Select(g => g.Sta).ToArray(), Gates.Select(g => g.Width).ToArray(), (Gates[0].Sta[0] + Gates[0].Sta.Last()) / 2);
      if (_okGateCrest)
        SetGateCrest();
    }

    public static int GetIndexUpM11chain(string river, double chainage, double tol, HECRAS4p10_InStruct[] a, int n)
    {
      return FindAt(river, chainage, tol, a, n);
    }

    static string FB(float v)
    {
      return v == 0 ? "" : FC(v);
    }

    public override void Write(TextWriter tw)
    {
      WriteNodeStart(tw, this, 5);
      tw.WriteLine("IW Pilot Flow=0");
      tw.WriteLine("#Inline Weir SE= " + nStaElev + " ");
      WritePairs(tw, StaE, Elev, nStaElev);
      tw.WriteLine("IW Dist,WD,Coef,Skew,MaxSub,Min_El,Is_Ogee,SpillHt,DesHd");
      float[] p = WeirParam;
      tw.WriteLine(FC(p[0]) + "," + FC(p[1]) + "," + FC(p[2]) + "," + FC(p[3]) + "," + FC(p[4]) + "," + FB(p[5]) + "," + (p[6] != 0 ? "-1 " : " 0 ") + "," + FB(p[7]) + "," + FB(p[8]) + ",0,0,");
      for (int k = 0; k < Gates.Length; k++)
      {
        Gate g = Gates[k];
        string gc = (g.Type == 1) ? "0.8" : "0.6";
        tw.WriteLine("IW Gate Name Wd,H,Inv,GCoef,Exp_T,Exp_O,Exp_H,Type,WCoef,Is_Ogee,SpillHt,DesHd,#Openings");
        tw.WriteLine(("Gate #" + (k + 1)).PadRight(12) + "," + FC(g.Width) + "," + FC(g.Height) + "," + FC(g.Invert) + "," + gc + "," + (g.Type == 1 ? "0.16,0.72,0.62, 1 " : "0,1,0.5, 0 ")
          + "," + FC(g.WeirCoef) + ", 0 ,,, " + g.Sta.Length + " ," + FC(g.Trunnion) + ",0.8, 0 ," + gc + ",,0,0,0, 0 ");
        WriteBlock(tw, g.Sta, g.Sta.Length);
      }
      tw.WriteLine();
    }
  }
}
