using System;

namespace EvnoMex
{
  public class HECRAS4p10_Junction
  {
    public string Name = "";
    public string Desc = "";
    public double[] XY = new double[2];
    public int nUpRiverReaches;
    public string[][] UpRiverReaches = new string[0][];
    public int[] UpRiverReachesIndex = new int[0];
    public int nDnRiverReaches;
    public string[][] DnRiverReaches = new string[0][];
    public int[] DnRiverReachesIndex = new int[0];
    public float[] LengthAcross;

    public void AddUpRiverReaches(string[] names, int index) { throw new NotImplementedException(); }
    public void AddDnRiverReaches(string[] names, int index) { throw new NotImplementedException(); }
    public int FindUpRiverReaches(int index) { throw new NotImplementedException(); }
    public int FindDnRiverReaches(int index) { throw new NotImplementedException(); }
    public void MergeRiverReaches(HECRAS4p10_Junction junction) { throw new NotImplementedException(); }
    public static int FindJunctionWithRiversReachesIndex(HECRAS4p10_Junction[] a, int n, int reach, bool okUp) { throw new NotImplementedException(); }
  }
}
