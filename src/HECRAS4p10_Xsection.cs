using System;
using System.IO;

namespace EvnoMex
{
  /// <summary>
  /// A HEC-RAS cross section (node type 1). StaE, Elev, MannSta and BankSta are kept in the
  /// network file's units; fElev turns them into output units when the section is written.
  /// </summary>
  public class HECRAS4p10_Xsection : HECRAS4p10_Node
  {
    /// <summary>The MIKE 11 section this one was imported from; null for the bridge sections.</summary>
    public MIKE11_Xsection Xs;
    public int nStaElev;
    public float[] StaE = new float[0];
    /// <summary>Elevations, DATUM included.</summary>
    public float[] Elev = new float[0];
    /// <summary>Manning n segments: start station and n; okMannPerPoint writes them as `#Mann= k ,-1 , 0 `.</summary>
    public int nMann;
    public bool okMannPerPoint;
    public float[] MannSta = new float[0];
    public float[] MannN = new float[0];
    /// <summary>Left and right bank stations.</summary>
    public float[] BankSta = new float[2];
    /// <summary>Station of the profile's lowest point, in output units.</summary>
    public float StaBottom;
    /// <summary>Factor from network units to output units, given to ImportFromMIKE11.</summary>
    public float fElev = 1;
    /// <summary>Lengths to the next section downstream: left overbank, channel, right overbank (output units).</summary>
    public float[] DnLengths = new float[3];
    public int nXS_GIS_CutLine;

    public HECRAS4p10_Xsection(string[] riverReachNames, int kRiverReaches, int kXsection) : base(riverReachNames, kRiverReaches, kXsection) { }

    /// <summary>
    /// Takes the profile (marker 1 to marker 3 only when okMarkers13), the banks (markers 4 and 5
    /// when both are kept, else the end points) and the Manning n; returns "" or a warning.
    /// </summary>
    public string ImportFromMIKE11(MIKE11_Xsection xs, float fElev, bool okMarkers13)
    {
      Xs = xs;
      this.fElev = fElev;
      Chainage = xs.Chainage;
      int i0 = 0, i1 = xs.nP - 1;
      if (okMarkers13)
      {
        int j0 = Array.FindIndex(xs.Marker, 0, xs.nP, m => (m & 1) != 0);
        int j1 = Array.FindIndex(xs.Marker, 0, xs.nP, m => (m & 4) != 0);
        if (j0 > -1) i0 = j0;
        if (j1 > -1) i1 = j1;
      }
      nStaElev = Math.Max(i1 - i0 + 1, 0);
      StaE = new float[nStaElev];
      Elev = new float[nStaElev];
      MannSta = new float[Math.Max(nStaElev, 3)];
      MannN = new float[MannSta.Length];
      nMann = 0;
      okMannPerPoint = (xs.ResistanceDistribution == 2);
      int kL = -1, kR = -1, kMin = 0;
      for (int k = 0; k < nStaElev; k++)
      {
        int i = i0 + k;
        StaE[k] = (float)xs.X[i];
        Elev[k] = (float)(xs.Z[i] + xs.Datum);
        if (kL < 0 && (xs.Marker[i] & 8) != 0) kL = k;
        if (kR < 0 && (xs.Marker[i] & 16) != 0) kR = k;
        if (Elev[k] < Elev[kMin]) kMin = k;
        float n = ManningN(xs.ResistanceFormulation, xs.R[i]);
        if (okMannPerPoint && (nMann == 0 || n != MannN[nMann - 1]))
        {
          MannSta[nMann] = StaE[k];
          MannN[nMann] = n;
          nMann++;
        }
      }
      if (nStaElev < 2)
        return "fewer than 2 points kept in x-section " + xs.XsId;
      StaBottom = StaE[kMin] * fElev;
      BankSta = (kL > -1 && kR > -1) ? new float[] { StaE[kL], StaE[kR] } : new float[] { StaE[0], StaE[nStaElev - 1] };
      if (!okMannPerPoint)
      {
        nMann = 3;
        MannSta = new float[] { StaE[0], BankSta[0], BankSta[1] };
        float n = ManningN(xs.ResistanceFormulation, xs.ResistanceNumbers[0]);
        MannN = new float[] { n, n, n };
      }
      return "";
    }

    /// <summary>
    /// Formulation 1 is Manning's n, 2 Manning's M; any other is relative to n = 0.035.
    /// </summary>
    static float ManningN(int formulation, double v)
    {
      return (float)((formulation == 1) ? v : (formulation == 2) ? 1 / v : 0.035 * v);
    }

    public HECRAS4p10_Xsection Copy()
    {
      HECRAS4p10_Xsection x = (HECRAS4p10_Xsection)MemberwiseClone();
      x.RiverReachNames = Math1D.Copy(RiverReachNames);
      x.StaE = (float[])StaE.Clone();
      x.Elev = (float[])Elev.Clone();
      x.MannSta = (float[])MannSta.Clone();
      x.MannN = (float[])MannN.Clone();
      x.BankSta = (float[])BankSta.Clone();
      x.DnLengths = (float[])DnLengths.Clone();
      return x;
    }

    /// <summary>
    /// Of the first n sections, the one on that river with the largest chainage below chainage; -1.
    /// </summary>
    public static int GetIndexUpM11chain(string river, double chainage, HECRAS4p10_Xsection[] xs, int n)
    {
      int index = -1;
      for (int i = 0; i < n; i++)
        if (xs[i].RiverReachNames[0] == river && xs[i].Chainage < chainage && (index < 0 || xs[i].Chainage > xs[index].Chainage))
          index = i;
      return index;
    }
    /// <summary>
    /// Of the first n sections, the one on that river with the smallest chainage above chainage; -1.
    /// </summary>
    public static int GetIndexDnM11chain(string river, double chainage, HECRAS4p10_Xsection[] xs, int n)
    {
      int index = -1;
      for (int i = 0; i < n; i++)
        if (xs[i].RiverReachNames[0] == river && xs[i].Chainage > chainage && (index < 0 || xs[i].Chainage < xs[index].Chainage))
          index = i;
      return index;
    }

    /// <summary>
    /// Puts x at index, shifting the sections after it; the array must have room.
    /// </summary>
    public static void InsertCrossSection(HECRAS4p10_Xsection[] xs, ref int n, HECRAS4p10_Xsection x, int index)
    {
      Array.Copy(xs, index, xs, index + 1, n - index);
      xs[index] = x;
      n++;
    }

    public override void Write(TextWriter tw)
    {
      tw.WriteLine("Type RM Length L Ch R = 1 ," + sStation.PadRight(8) + "," + FC(DnLengths[0]) + "," + FC(DnLengths[1]) + "," + FC(DnLengths[2]));
      tw.WriteLine("BEGIN DESCRIPTION:");
      tw.WriteLine(Desc);
      tw.WriteLine("END DESCRIPTION:");
      float[] v = new float[2 * nStaElev];
      for (int k = 0; k < nStaElev; k++)
      {
        v[2 * k] = StaE[k] * fElev;
        v[2 * k + 1] = Elev[k] * fElev;
      }
      tw.WriteLine("#Sta/Elev= " + nStaElev + " ");
      WriteBlock(tw, v, v.Length);
      v = new float[3 * nMann];
      for (int k = 0; k < nMann; k++)
      {
        v[3 * k] = MannSta[k] * fElev;
        v[3 * k + 1] = MannN[k];
      }
      tw.WriteLine("#Mann= " + nMann + (okMannPerPoint ? " ,-1 , 0 " : " , 0 , 0 "));
      WriteBlock(tw, v, v.Length, 9);
      tw.WriteLine("Bank Sta=" + FC(BankSta[0] * fElev) + "," + FC(BankSta[1] * fElev));
      tw.WriteLine("XS Rating Curve= 0 ,0");
      tw.WriteLine("Exp/Cntr=0.3,0.1");
      tw.WriteLine();
    }
  }
}
