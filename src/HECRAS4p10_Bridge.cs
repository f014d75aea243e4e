using System;
using System.IO;

namespace EvnoMex
{
  /// <summary>
  /// A HEC-RAS bridge (node type 3). MIKE 11 bridge Type 8, the one value seen in real files, is taken
  /// as FHWA WSPRO; other types keep only the geometry. Also holds the deck writers the culvert shares.
  /// </summary>
  public class HECRAS4p10_Bridge : HECRAS4p10_Node
  {
    /// <summary>Deck line: Dist, Width, WeirC, Skew, ... (output units).</summary>
    public float[] BridgeCulvertParam = new float[4];
    /// <summary>Deck stations, high and low chord (output units), the same upstream and downstream.</summary>
    public float[] DeckSta = new float[0];
    public float[] DeckHi = new float[0];
    public float[] DeckLo = new float[0];

    public HECRAS4p10_Bridge(string[] riverReachNames, int kRiverReaches, int kXsection) : base(riverReachNames, kRiverReaches, kXsection) { }

    /// <summary>
    /// Deck from the road (crest, underside, length) across the opening; the two added sections get the
    /// opening profile. laBr is not used: the deck starts at the upstream added section (Dist 0).
    /// </summary>
    public string ImportFromMIKE11(MIKE11_Bridge br, float fElev, float laBr, HECRAS4p10_Xsection xsUp, float laBrDn, HECRAS4p10_Xsection xsDn)
    {
      string s = "";
      float width = (float)br.overflowLength * fElev;
      BridgeCulvertParam[0] = 0;
      BridgeCulvertParam[1] = width;
      BridgeCulvertParam[2] = 1.44f * (float)Math.Sqrt(fElev);
      SetSection(xsUp, br.xUp, br.zUp, br.rUp, fElev);
      if (br.xDn.Length > 0)
        SetSection(xsDn, br.xDn, br.zDn, br.rDn, fElev);
      else
        SetSection(xsDn, br.xUp, br.zUp, br.rUp, fElev);
      xsUp.DnLengths = new float[] { width, width, width };
      float la = laBrDn - width / 2;
      xsDn.DnLengths = new float[] { la, la, la };
      int n = br.xUp.Length;
      if (n == 0)
        s = "bridge opening profile not found, the two added cross sections have no points";
      else
      {
        DeckSta = new float[] { (float)br.xUp[0] * fElev, (float)br.xUp[n - 1] * fElev };
        DeckHi = new float[] { (float)br.levelTop * fElev, (float)br.levelTop * fElev };
        DeckLo = new float[] { (float)br.levelBottom * fElev, (float)br.levelBottom * fElev };
      }
      if (br.bridgeType != 8)
        s += (s.Length > 0 ? "; " : "") + "bridge type other than FHWA WSPRO, only the geometry was taken";
      return s;
    }

    /// <summary>
    /// Profile (network units), banks at the ends, n = 0.035 x resistance per point where it changes.
    /// </summary>
    static void SetSection(HECRAS4p10_Xsection xs, double[] x, double[] z, double[] r, float fElev)
    {
      int n = x.Length;
      xs.nStaElev = n;
      xs.StaE = new float[n];
      xs.Elev = new float[n];
      xs.fElev = fElev;
      xs.nMann = 0;
      xs.MannSta = new float[n];
      xs.MannN = new float[n];
      xs.okMannPerPoint = true;
      int iLow = 0;
      for (int i = 0; i < n; i++)
      {
        xs.StaE[i] = (float)x[i];
        xs.Elev[i] = (float)z[i];
        float nM = (float)(0.035 * r[i]);
        if (xs.nMann == 0 || xs.MannN[xs.nMann - 1] != nM)
        {
          xs.MannSta[xs.nMann] = xs.StaE[i];
          xs.MannN[xs.nMann] = nM;
          xs.nMann++;
        }
        if (z[i] < z[iLow])
          iLow = i;
      }
      xs.MannSta = Math1D.ReDim(xs.MannSta, xs.nMann);
      xs.MannN = Math1D.ReDim(xs.MannN, xs.nMann);
      if (n > 0)
      {
        xs.BankSta = new float[] { xs.StaE[0], xs.StaE[n - 1] };
        xs.StaBottom = xs.StaE[iLow] * fElev;
      }
    }

    public override void Write(TextWriter tw)
    {
      WriteDeck(tw, this, 3, BridgeCulvertParam, DeckSta, DeckHi, DeckLo);
      WriteEnd(tw);
    }

    /// <summary>
    /// A bridge or culvert from its type line to the WSPro line; the deck is written upstream and downstream.
    /// </summary>
    public static void WriteDeck(TextWriter tw, HECRAS4p10_Node node, int type, float[] p, float[] sta, float[] hi, float[] lo)
    {
      WriteNodeStart(tw, node, type);
      tw.WriteLine("Bridge Culvert--1,0,-1,-1, 0 ");
      tw.WriteLine("Deck Dist Width WeirC Skew NumUp NumDn MinLoCord MaxHiCord MaxSubmerge Is_Ogee");
      int n = sta.Length;
      tw.WriteLine(FC(p[0]) + "," + FC(p[1]) + "," + FC(p[2]) + "," + FC(p[3]) + ", " + n + ", " + n + ", , , 0.98, 0, 0,0,,");
      for (int k = 0; k < 2; k++)
      {
        WriteBlock(tw, sta, n);
        WriteBlock(tw, hi, n);
        WriteBlock(tw, lo, n);
      }
      tw.WriteLine("BR Coef=-1 , 0 , 0 ,, 0 ,,,0.8,0,,0,");
      tw.WriteLine("WSPro=,,,, 1 ,,,, 0 ,,,, 0 ,,,,-1 ,-1 ,-1 , 0 , 0 , 0 , 0 , 0 ");
    }

    public static void WriteEnd(TextWriter tw)
    {
      tw.WriteLine("BC Design=,, 0 ,, 0 ,,,,,,");
      tw.WriteLine("BC Use User HTab Curves=0");
      tw.WriteLine("BC User HTab FreeFlow(D)= 0 ");
      tw.WriteLine();
    }
  }
}
