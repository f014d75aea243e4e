using System;
using System.Collections.Generic;

namespace EvnoMex
{
  /// <summary>
  /// A MIKE 11 branch (or a piece of one after SubDivideBranchesInBreaks): definitions, connections
  /// and its points from [POINTS]; Px, Py, Pc and perimeter are the polyline set by EvalPolyline.
  /// </summary>
  public class MIKE11_Branch
  {
    public string Name = "";
    public string TopoId = "";
    public double ChainUp;
    public double ChainDn;
    /// <summary>0 regular, 1 link channel.</summary>
    public int BranchType;
    public bool OkConnUp;
    public string BranchNameConnUp = "";
    public double BranchChainConnUp;
    public bool OkConnDn;
    public string BranchNameConnDn = "";
    public double BranchChainConnDn;
    /// <summary>The branch points in order: x, y and the stored chainage.</summary>
    public double[] PointX = new double[0];
    public double[] PointY = new double[0];
    public double[] PointChain = new double[0];
    public int nP;
    public double[] Px = new double[0];
    public double[] Py = new double[0];
    /// <summary>Chainage of each polyline vertex.</summary>
    public double[] Pc = new double[0];
    public double perimeter;

    /// <summary>
    /// The polyline from ChainUp to ChainDn: both ends interpolated by chainage between the branch
    /// points, the points strictly between them as they are.
    /// </summary>
    public void EvalPolyline()
    {
      int n = PointChain.Length;
      List<double> x = new List<double>(), y = new List<double>(), c = new List<double>();
      double length;
      PointL p = PointAt(PointX, PointY, PointChain, n, ChainUp, out length);
      x.Add(p.X);
      y.Add(p.Y);
      c.Add(ChainUp);
      for (int i = 0; i < n; i++)
      {
        if (PointChain[i] > ChainUp && PointChain[i] < ChainDn)
        {
          x.Add(PointX[i]);
          y.Add(PointY[i]);
          c.Add(PointChain[i]);
        }
      }
      p = PointAt(PointX, PointY, PointChain, n, ChainDn, out length);
      x.Add(p.X);
      y.Add(p.Y);
      c.Add(ChainDn);
      Px = x.ToArray();
      Py = y.ToArray();
      Pc = c.ToArray();
      nP = Px.Length;
      GetPointFromChainage(ChainDn, out perimeter);
    }

    public double GetPerimeterFromChainage(double chainage)
    {
      double perimeterAt;
      GetPointFromChainage(chainage, out perimeterAt);
      return perimeterAt;
    }

    /// <summary>
    /// The polyline point at that chainage; perimeterAt is the length along the polyline from its start.
    /// </summary>
    public PointL GetPointFromChainage(double chainage, out double perimeterAt)
    {
      return PointAt(Px, Py, Pc, nP, chainage, out perimeterAt);
    }

    /// <summary>
    /// Point at a chainage, interpolated between the two vertices whose chainages hold it (the end
    /// segments are extended outside), and the length along the line from its first vertex.
    /// </summary>
    static PointL PointAt(double[] x, double[] y, double[] c, int n, double chainage, out double length)
    {
      length = 0;
      int k = 0;
      for (; k < n - 2 && chainage > c[k + 1]; k++)
        length += Math.Sqrt(Math.Pow(x[k + 1] - x[k], 2) + Math.Pow(y[k + 1] - y[k], 2));
      double d = c[k + 1] - c[k];
      double f = (d == 0) ? 0 : (chainage - c[k]) / d;
      length += f * Math.Sqrt(Math.Pow(x[k + 1] - x[k], 2) + Math.Pow(y[k + 1] - y[k], 2));
      return new PointL(x[k] + f * (x[k + 1] - x[k]), y[k] + f * (y[k + 1] - y[k]));
    }

    public static int FindBranchNameIndex(MIKE11_Branch[] brA, MIKE11_Xsection xs, double tol)
    {
      return FindBranchNameIndex(brA, xs.BranchName, xs.Chainage, tol);
    }

    /// <summary>
    /// The first branch of that name (case ignored, as the form does for the section's topo ID)
    /// whose ChainUp..ChainDn holds the chainage within tol; -1.
    /// </summary>
    public static int FindBranchNameIndex(MIKE11_Branch[] brA, string name, double chainage, double tol)
    {
      for (int i = 0; i < brA.Length; i++)
      {
        if (brA[i].Name.Equals(name, StringComparison.OrdinalIgnoreCase) && chainage >= brA[i].ChainUp - tol && chainage <= brA[i].ChainDn + tol)
          return i;
      }
      return -1;
    }

    /// <summary>
    /// Splits each branch at every chainage strictly inside it where another branch's connection
    /// ends. A piece ends at the break and the next starts gap further down; the two are joined
    /// through their Dn/Up connections (the branch's own name, the other piece's end chainage).
    /// iStack: source branch, iReach: piece number in it, sOffsetPnt: the source's ChainDn.
    /// </summary>
    public static MIKE11_Branch[] SubDivideBranchesInBreaks(MIKE11_Branch[] brA, double tol, double gap, out int[] iStack, out int[] iReach, out double[] sOffsetPnt)
    {
      List<MIKE11_Branch> brB = new List<MIKE11_Branch>();
      List<int> stack = new List<int>(), reach = new List<int>();
      List<double> offset = new List<double>();
      for (int i = 0; i < brA.Length; i++)
      {
        MIKE11_Branch b = brA[i];
        List<double> breaks = new List<double>();
        for (int j = 0; j < brA.Length; j++)
        {
          if (j == i)
            continue;
          if (brA[j].OkConnUp && brA[j].BranchNameConnUp.Equals(b.Name))
            b.AddBreak(breaks, brA[j].BranchChainConnUp, tol);
          if (brA[j].OkConnDn && brA[j].BranchNameConnDn.Equals(b.Name))
            b.AddBreak(breaks, brA[j].BranchChainConnDn, tol);
        }
        breaks.Sort();
        breaks.Add(b.ChainDn);
        for (int k = 0; k < breaks.Count; k++)
        {
          MIKE11_Branch piece = (MIKE11_Branch)b.MemberwiseClone();
          if (k > 0)
          {
            piece.ChainUp = breaks[k - 1] + gap;
            piece.OkConnUp = true;
            piece.BranchNameConnUp = b.Name;
            piece.BranchChainConnUp = breaks[k - 1];
          }
          if (k < breaks.Count - 1)
          {
            piece.ChainDn = breaks[k];
            piece.OkConnDn = true;
            piece.BranchNameConnDn = b.Name;
            piece.BranchChainConnDn = breaks[k] + gap;
          }
          brB.Add(piece);
          stack.Add(i);
          reach.Add(k);
          offset.Add(b.ChainDn);
        }
      }
      iStack = stack.ToArray();
      iReach = reach.ToArray();
      sOffsetPnt = offset.ToArray();
      return brB.ToArray();
    }

    void AddBreak(List<double> breaks, double chainage, double tol)
    {
      if (chainage > ChainUp + tol && chainage < ChainDn - tol && !breaks.Exists(c => Math0D.IsEqualTol(c, chainage, tol)))
        breaks.Add(chainage);
    }
  }
}
