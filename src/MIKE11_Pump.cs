using System;

namespace EvnoMex
{
  /// <summary>
  /// A MIKE 11 pump ([pump_data]); the layout read is the one in README.
  /// </summary>
  public class MIKE11_Pump : MIKE11_Structure
  {
    /// <summary>0 fixed discharge, 1 tabulated Q-dH.</summary>
    public int pumpType;
    public double startLevel;
    public double stopLevel;
    /// <summary>Fixed discharge; a negative one pumps against the chainage direction.</summary>
    public double discharge;
    /// <summary>[Q_dH] rows: head difference, discharge.</summary>
    public double[] dH = new double[0];
    public double[] Q = new double[0];
  }
}
