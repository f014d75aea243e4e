using System;
using System.IO;

namespace EvnoMex
{
  /// <summary>
  /// A HEC-RAS cross section (node type 1). StaE, Elev, MannSta and BankSta are kept in the
  /// network file's units; fElev turns them into output units when the section is written.
  /// </summary>
  public class HECRAS4p10_Xsection : HECRAS4p10_Node
  {
    /// <summary>The MIKE 11 section this one was imported from; null for the bridge sections.</summary>
    public MIKE11_Xsection Xs;
    public int nStaElev;
    public float[] StaE = new float[0];
    /// <summary>Elevations, DATUM included.</summary>
    public float[] Elev = new float[0];
    /// <summary>Manning n segments: start station and n; okMannPerPoint writes them as `#Mann= k ,-1 , 0 `.</summary>
    public int nMann;
    public bool okMannPerPoint;
    public float[] MannSta = new float[0];
    public float[] MannN = new float[0];
    /// <summary>Left and right bank stations.</summary>
    public float[] BankSta = new float[2];
    /// <summary>Station of the profile's lowest point, in output units.</summary>
    public float StaBottom;
    /// <summary>Factor from network units to output units, given to ImportFromMIKE11.</summary>
    public float fElev = 1;
    /// <summary>Lengths to the next section downstream: left overbank, channel, right overbank (output units).</summary>
    public float[] DnLengths = new float[3];
    public int nXS_GIS_CutLine;

    public HECRAS4p10_Xsection(string[] riverReachNames, int kRiverReaches, int kXsection) : base(riverReachNames, kRiverReaches, kXsection) { }

    public string ImportFromMIKE11(MIKE11_Xsection xs, float fElev, bool okMarkers13) { throw new NotImplementedException(); }
    public HECRAS4p10_Xsection Copy() { throw new NotImplementedException(); }
    public static int GetIndexUpM11chain(string river, double chainage, HECRAS4p10_Xsection[] xs, int n) { throw new NotImplementedException(); }
    public static int GetIndexDnM11chain(string river, double chainage, HECRAS4p10_Xsection[] xs, int n) { throw new NotImplementedException(); }
    public static void InsertCrossSection(HECRAS4p10_Xsection[] xs, ref int n, HECRAS4p10_Xsection x, int index) { throw new NotImplementedException(); }
  }
}
