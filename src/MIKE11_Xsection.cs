using System;

namespace EvnoMex
{
  /// <summary>
  /// One cross section of a MIKE 11 raw text export.
  /// </summary>
  public class MIKE11_Xsection
  {
    public string TopoId = "";
    public string BranchName = "";
    public double Chainage;
    public string XsId = "";
    public double Datum;
    /// <summary>RESISTANCE NUMBERS: distribution, formulation and the five numbers.</summary>
    public int ResistanceDistribution;
    public int ResistanceFormulation;
    public double[] ResistanceNumbers = new double[5];
    /// <summary>Profile points: x, z (without DATUM), resistance and marker mask (bit k-1 = marker k).</summary>
    public int nP;
    public double[] X = new double[0];
    public double[] Z = new double[0];
    public double[] R = new double[0];
    public int[] Marker = new int[0];
  }
}
