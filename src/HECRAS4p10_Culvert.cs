using System;

namespace EvnoMex
{
  public class HECRAS4p10_Culvert : HECRAS4p10_Node
  {
    public int nCulverts;
    public int nMultBaCulv;

    public HECRAS4p10_Culvert(string[] riverReachNames, int kRiverReaches, int kXsection) : base(riverReachNames, kRiverReaches, kXsection) { }

    public string ImportFromMIKE11(MIKE11_Culvert cu, float fElev, float staUp, float staDn, float laCulv) { throw new NotImplementedException(); }
    public void RedefineCenterlines() { throw new NotImplementedException(); }
    public void addUpstreamDistance(float dist) { throw new NotImplementedException(); }
    public static int GetIndexUpM11chain(string river, double chainage, double tol, HECRAS4p10_Culvert[] a, int n) { throw new NotImplementedException(); }
  }
}
