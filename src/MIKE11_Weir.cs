using System;

namespace EvnoMex
{
  /// <summary>
  /// A MIKE 11 weir ([weir_data]).
  /// </summary>
  public class MIKE11_Weir : MIKE11_Structure
  {
    /// <summary>0 broad crested, 1 special (Q-h table), 2 weir formula 1, 3 formula 2 (Honma), 4 formula 3.</summary>
    public int weirType;
    /// <summary>WeirFormulaParam: width, height, coefficient, exponent, invert level.</summary>
    public double[] formulaParam = new double[5];
    /// <summary>0 level-width table, 1 from the cross section data base.</summary>
    public int geometryType;
    /// <summary>[Level_Width] rows, levels increasing.</summary>
    public double[] levels = new double[0];
    public double[] widths = new double[0];
  }
}
