using System;

namespace EvnoMex
{
  /// <summary>
  /// A MIKE 11 culvert ([culvert_data]).
  /// </summary>
  public class MIKE11_Culvert : MIKE11_Structure
  {
    public double invertUp;
    public double invertDn;
    public double length;
    public double manningN;
    public int nCulverts = 1;
    /// <summary>[Geometry] Type: 0 rectangular, 1 circular, 2/3 level-width, 4 cross section DB.</summary>
    public int geometryType;
    public double rectWidth;
    public double rectHeight;
    public double diameter;
    /// <summary>[Irregular] rows: level, width.</summary>
    public double[] levels = new double[0];
    public double[] widths = new double[0];
    /// <summary>HeadLossFactors: inflow and outflow loss are the first two.</summary>
    public double[] headLossFactors = new double[0];
  }
}
