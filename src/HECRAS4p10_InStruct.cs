using System;

namespace EvnoMex
{
  public class HECRAS4p10_InStruct : HECRAS4p10_Node
  {
    /// <summary>IW line: Dist, width, coefficient, skew, max submergence, min elevation, is-ogee, spillway height, design head.</summary>
    public float[] WeirParam = new float[9];
    public int nStaElev;
    public float[] StaE = new float[0];
    public float[] Elev = new float[0];
    public int nGates;

    public HECRAS4p10_InStruct(string[] riverReachNames, int kRiverReaches, int kXsection) : base(riverReachNames, kRiverReaches, kXsection) { }

    public string ImportFromMIKE11(MIKE11_Weir w, MIKE11_Xsection xsUp, float fElev) { throw new NotImplementedException(); }
    public string ImportFromMIKE11(MIKE11_ControlStr cs, float fElev, float staCentre) { throw new NotImplementedException(); }
    public void RedefineCenterlines() { throw new NotImplementedException(); }
    public static int GetIndexUpM11chain(string river, double chainage, double tol, HECRAS4p10_InStruct[] a, int n) { throw new NotImplementedException(); }
  }
}
