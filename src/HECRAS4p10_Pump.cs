using System;
using System.IO;
using System.Linq;

namespace EvnoMex
{
  /// <summary>
  /// A HEC-RAS pump station with one group holding one pump (output units).
  /// </summary>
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
    /// <summary>Water levels switching the pump on and off.</summary>
    public float OnLevel;
    public float OffLevel;

    public HECRAS4p10_Pump() : base(new string[2], -1, -1) { }

    /// <summary>
    /// On/off from the start/stop levels; HQ from the Q-dH rows, or (0, Q) and (100, Q) for a fixed discharge.
    /// </summary>
    public string ImportFromMIKE11(MIKE11_Pump p, float fElev)
    {
      float f3 = fElev * fElev * fElev;
      OnLevel = (float)p.startLevel * fElev;
      OffLevel = (float)p.stopLevel * fElev;
      if (p.pumpType == 1)
      {
        GroupH[0] = p.dH.Select(h => (float)h * fElev).ToArray();
        GroupQ[0] = p.Q.Select(q => (float)q * f3).ToArray();
      }
      else
      {
        GroupH[0] = new float[] { 0, 100 * fElev };
        GroupQ[0] = new float[] { (float)p.discharge * f3, (float)p.discharge * f3 };
      }
      nGroupHQ[0] = GroupH[0].Length;
      return "";
    }

    /// <summary>
    /// River (16), reach (16), RS (8), storage area (16), last field; unset ones blank.
    /// </summary>
    static string Location(string[] a)
    {
      return (a[0] ?? "").PadRight(16) + "," + (a[1] ?? "").PadRight(16) + "," + (a[2] ?? "").PadRight(8) + "," + (a[3] ?? "").PadRight(16) + "," + a[4];
    }

    public override void Write(TextWriter tw)
    {
      tw.WriteLine("Pump Station=" + (PS_Header[0] ?? "").PadRight(16) + "," + string.Join(",", PS_Header.Skip(1)));
      tw.WriteLine("Pump Station From=" + Location(PS_From));
      tw.WriteLine("Pump Station To=" + Location(PS_To));
      tw.WriteLine("Pump Station Reference=" + Location(new string[5]));
      tw.WriteLine("Pump Station Group=" + "Group #1".PadRight(16) + ",False,,");
      tw.WriteLine("Pump Station Group Pump=" + Name.PadRight(16) + "," + FC(OnLevel) + "," + FC(OffLevel));
      tw.WriteLine("Pump Station Group HQ= " + nGroupHQ[0] + " ");
      WritePairs(tw, GroupH[0], GroupQ[0], nGroupHQ[0]);
      tw.WriteLine();
    }
  }
}
