using System;

namespace EvnoMex
{
  public class HECRAS4p10_Bridge : HECRAS4p10_Node
  {
    /// <summary>Deck line: Dist, Width, WeirC, Skew, ... (output units).</summary>
    public float[] BridgeCulvertParam = new float[4];

    public HECRAS4p10_Bridge(string[] riverReachNames, int kRiverReaches, int kXsection) : base(riverReachNames, kRiverReaches, kXsection) { }

    public string ImportFromMIKE11(MIKE11_Bridge br, float fElev, float laBr, HECRAS4p10_Xsection xsUp, float laBrDn, HECRAS4p10_Xsection xsDn) { throw new NotImplementedException(); }
  }
}
