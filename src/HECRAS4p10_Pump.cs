using System;

namespace EvnoMex
{
  public class HECRAS4p10_Pump : HECRAS4p10_Node
  {
    public string Name = "";
    /// <summary>Pump Station=: name, x, y, blank, blank, label x, label y.</summary>
    public string[] PS_Header = new string[7];
    /// <summary>Pump Station From= / To=: river, reach, RS, storage area, last field.</summary>
    public string[] PS_From = new string[5];
    public string[] PS_To = new string[5];
    /// <summary>Per group: number of HQ pairs, heads and discharges (output units).</summary>
    public int[] nGroupHQ = new int[1];
    public float[][] GroupH = new float[1][];
    public float[][] GroupQ = new float[1][];

    public HECRAS4p10_Pump() : base(new string[2], -1, -1) { }

    public string ImportFromMIKE11(MIKE11_Pump p, float fElev) { throw new NotImplementedException(); }
  }
}
