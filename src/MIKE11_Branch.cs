using System;

namespace EvnoMex
{
  public class MIKE11_Branch
  {
    public string Name = "";
    public string TopoId = "";
    public double ChainUp;
    public double ChainDn;
    public bool OkConnUp;
    public string BranchNameConnUp = "";
    public double BranchChainConnUp;
    public bool OkConnDn;
    public string BranchNameConnDn = "";
    public double BranchChainConnDn;
    public int nP;
    public double[] Px = new double[0];
    public double[] Py = new double[0];
    public double perimeter;

    public void EvalPolyline() { throw new NotImplementedException(); }
    public double GetPerimeterFromChainage(double chainage) { throw new NotImplementedException(); }
    public PointL GetPointFromChainage(double chainage, out double perimeterAt) { throw new NotImplementedException(); }
    public static int FindBranchNameIndex(MIKE11_Branch[] brA, MIKE11_Xsection xs, double tol) { throw new NotImplementedException(); }
    public static int FindBranchNameIndex(MIKE11_Branch[] brA, string name, double chainage, double tol) { throw new NotImplementedException(); }
    public static MIKE11_Branch[] SubDivideBranchesInBreaks(MIKE11_Branch[] brA, double tol, double gap, out int[] iStack, out int[] iReach, out double[] sOffsetPnt) { throw new NotImplementedException(); }
  }
}
