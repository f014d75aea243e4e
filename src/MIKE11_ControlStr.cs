using System;

namespace EvnoMex
{
  /// <summary>
  /// A MIKE 11 control structure ([control_str_data]).
  /// </summary>
  public class MIKE11_ControlStr : MIKE11_Structure
  {
    /// <summary>0 overflow, 1 underflow, 2 discharge, 3 radial, 4 sluice formula.</summary>
    public int gateType;
    public int nGates = 1;
    public double gateWidth;
    public double sillLevel;
    public double maxLevel;
    public double gateHeight;
    /// <summary>RadialGateParam; the 4th value is the trunnion height.</summary>
    public double[] radialGateParam = new double[0];
  }
}
