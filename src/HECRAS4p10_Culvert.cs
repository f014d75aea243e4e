using System;
using System.IO;
using System.Linq;

namespace EvnoMex
{
  /// <summary>
  /// A HEC-RAS culvert (node type 2): a deck and one group per MIKE 11 culvert merged into it.
  /// </summary>
  public class HECRAS4p10_Culvert : HECRAS4p10_Node
  {
    /// <summary>
    /// One culvert group (output units): shape 1 circular (Span = diameter) or 2 box, FHWA chart, the
    /// barrels' upstream and downstream centreline stations, distance from the upstream section.
    /// </summary>
    public class Group
    {
      public int Shape, Chart;
      public float Rise, Span, Length, N, EntLoss, ExitLoss, InvUp, InvDn, Dist;
      public float[] StaUp, StaDn;
    }
    /// <summary>Number of groups, and of those with more than one barrel.</summary>
    public int nCulverts;
    public int nMultBaCulv;
    public Group[] Groups = new Group[0];
    /// <summary>Deck line: Dist, Width, WeirC, Skew (output units); deck stations and chord level.</summary>
    public float[] BridgeCulvertParam = new float[4];
    public float[] DeckSta = new float[0];
    public float[] DeckZ = new float[0];

    public HECRAS4p10_Culvert(string[] riverReachNames, int kRiverReaches, int kXsection) : base(riverReachNames, kRiverReaches, kXsection) { }

    /// <summary>
    /// Adds one group; staUp and staDn are its centreline stations, laCulv the distance of the culvert's
    /// middle from the upstream section.
    /// </summary>
    public string ImportFromMIKE11(MIKE11_Culvert cu, float fElev, float staUp, float staDn, float laCulv)
    {
      string s = "";
      Group g = new Group { Shape = 2, Chart = 8, Rise = (float)cu.rectHeight * fElev, Span = (float)cu.rectWidth * fElev };
      if (cu.geometryType == 1)
      {
        g.Shape = 1;
        g.Chart = 1;
        g.Rise = g.Span = (float)cu.diameter * fElev;
      }
      else if (cu.geometryType > 1)
      {
        g.Span = (float)cu.widths.DefaultIfEmpty().Max() * fElev;
        g.Rise = (float)(cu.levels.DefaultIfEmpty().Max() - cu.levels.DefaultIfEmpty().Min()) * fElev;
        s = "culvert geometry from a level-width table or cross section converted to a box of its widest width and full height";
      }
      g.Length = (float)cu.length * fElev;
      g.N = (float)cu.manningN;
      g.EntLoss = (float)cu.headLossFactors[0];
      g.ExitLoss = (float)cu.headLossFactors[1];
      g.InvUp = (float)cu.invertUp * fElev;
      g.InvDn = (float)cu.invertDn * fElev;
      g.Dist = laCulv - g.Length / 2;
      g.StaUp = new float[cu.nCulverts];
      g.StaDn = new float[cu.nCulverts];
      Spread(new[] { g.StaUp }, new[] { g.Span }, staUp);
      Spread(new[] { g.StaDn }, new[] { g.Span }, staDn);
      Array.Resize(ref Groups, nCulverts + 1);
      Groups[nCulverts] = g;
      nCulverts++;
      if (cu.nCulverts > 1)
        nMultBaCulv++;
      if (g.Length > BridgeCulvertParam[1])
      {
        BridgeCulvertParam[0] = g.Dist;
        BridgeCulvertParam[1] = g.Length;
      }
      BridgeCulvertParam[2] = 1.44f * (float)Math.Sqrt(fElev);
      EvalDeck();
      return s;
    }

    /// <summary>
    /// Deck: high and low chord one rise above the higher invert, across the barrels' span.
    /// </summary>
    void EvalDeck()
    {
      float a = float.MaxValue, b = float.MinValue, z = float.MinValue;
      foreach (Group g in Groups)
      {
        a = Math.Min(a, g.StaUp.Min() - g.Span / 2);
        b = Math.Max(b, g.StaUp.Max() + g.Span / 2);
        z = Math.Max(z, Math.Max(g.InvUp, g.InvDn) + g.Rise);
      }
      DeckSta = new float[] { a, b };
      DeckZ = new float[] { z, z };
    }

    /// <summary>
    /// Lays the barrels of all groups side by side, one span apart, about the first group's centre.
    /// </summary>
    public void RedefineCenterlines()
    {
      float[] spans = Groups.Select(g => g.Span).ToArray();
      Spread(Groups.Select(g => g.StaUp).ToArray(), spans, (Groups[0].StaUp[0] + Groups[0].StaUp.Last()) / 2);
      Spread(Groups.Select(g => g.StaDn).ToArray(), spans, (Groups[0].StaDn[0] + Groups[0].StaDn.Last()) / 2);
      EvalDeck();
    }

    public void addUpstreamDistance(float dist)
    {
      BridgeCulvertParam[0] += dist;
      foreach (Group g in Groups)
        g.Dist += dist;
    }

    public static int GetIndexUpM11chain(string river, double chainage, double tol, HECRAS4p10_Culvert[] a, int n)
    {
      return FindAt(river, chainage, tol, a, n);
    }

    /// <summary>
    /// Sets the stations of every group in turn side by side about the centre, each one width[group] wide.
    /// </summary>
    public static void Spread(float[][] sta, float[] width, float centre)
    {
      float x = centre;
      for (int k = 0; k < sta.Length; k++)
        x -= sta[k].Length * width[k] / 2;
      for (int k = 0; k < sta.Length; k++)
      {
        for (int i = 0; i < sta[k].Length; i++)
        {
          sta[k][i] = x + width[k] / 2;
          x += width[k];
        }
      }
    }

    public override void Write(TextWriter tw)
    {
      HECRAS4p10_Bridge.WriteDeck(tw, this, 2, BridgeCulvertParam, DeckSta, DeckZ, DeckZ);
      for (int k = 0; k < nCulverts; k++)
      {
        Group g = Groups[k];
        string name = ("Culvert #" + (k + 1)).PadRight(12);
        string s = g.Shape + "," + FC(g.Rise) + "," + (g.Shape == 1 ? "" : FC(g.Span)) + "," + FC(g.Length) + "," + FC(g.N) + "," + FC(g.EntLoss) + "," + FC(g.ExitLoss) + "," + g.Chart + ",1," + FC(g.InvUp) + ",";
        if (g.StaUp.Length == 1)
          tw.WriteLine("Culvert=" + s + FC(g.StaUp[0]) + "," + FC(g.InvDn) + "," + FC(g.StaDn[0]) + "," + name + ", 0 ," + FC(g.Dist));
        else
        {
          tw.WriteLine("Multiple Barrel Culv=" + s + FC(g.InvDn) + ", " + g.StaUp.Length + "," + name + ", 0 ," + FC(g.Dist));
          WritePairs(tw, g.StaUp, g.StaDn, g.StaUp.Length);
        }
      }
      HECRAS4p10_Bridge.WriteEnd(tw);
    }
  }
}
