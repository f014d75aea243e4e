using System;
using System.Globalization;
using System.IO;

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

    public void AddUpRiverReaches(string[] names, int index)
    {
      Add(ref UpRiverReaches, ref UpRiverReachesIndex, ref nUpRiverReaches, names, index);
    }
    public void AddDnRiverReaches(string[] names, int index)
    {
      Add(ref DnRiverReaches, ref DnRiverReachesIndex, ref nDnRiverReaches, names, index);
    }
    static void Add(ref string[][] a, ref int[] aIndex, ref int n, string[] names, int index)
    {
      Array.Resize(ref a, n + 1);
      Array.Resize(ref aIndex, n + 1);
      a[n] = Math1D.Copy(names);
      aIndex[n] = index;
      n++;
    }

    /// <summary>
    /// Position of the reach index in the upstream (downstream) list; -1.
    /// </summary>
    public int FindUpRiverReaches(int index)
    {
      return Array.IndexOf(UpRiverReachesIndex, index, 0, nUpRiverReaches);
    }
    public int FindDnRiverReaches(int index)
    {
      return Array.IndexOf(DnRiverReachesIndex, index, 0, nDnRiverReaches);
    }

    /// <summary>
    /// Adds the other junction's reaches that this one lacks.
    /// </summary>
    public void MergeRiverReaches(HECRAS4p10_Junction junction)
    {
      for (int i = 0; i < junction.nUpRiverReaches; i++)
        if (FindUpRiverReaches(junction.UpRiverReachesIndex[i]) == -1)
          AddUpRiverReaches(junction.UpRiverReaches[i], junction.UpRiverReachesIndex[i]);
      for (int i = 0; i < junction.nDnRiverReaches; i++)
        if (FindDnRiverReaches(junction.DnRiverReachesIndex[i]) == -1)
          AddDnRiverReaches(junction.DnRiverReaches[i], junction.DnRiverReachesIndex[i]);
    }

    /// <summary>
    /// First of the n junctions whose upstream (okUp) or downstream list holds the reach; -1.
    /// </summary>
    public static int FindJunctionWithRiversReachesIndex(HECRAS4p10_Junction[] a, int n, int reach, bool okUp)
    {
      for (int i = 0; i < n; i++)
      {
        if ((okUp ? a[i].FindUpRiverReaches(reach) : a[i].FindDnRiverReaches(reach)) > -1)
          return i;
      }
      return -1;
    }

    /// <summary>
    /// Writes the junction block, ended by a blank line; the label sits on the junction. HEC-RAS takes
    /// one length fewer than the reaches (the form shortens LengthAcross only when sections are read).
    /// </summary>
    public void Write(TextWriter tw)
    {
      tw.WriteLine("Junct Name=" + Name.PadRight(16));
      tw.WriteLine("Junct Desc=" + Desc);
      tw.WriteLine(string.Format(CultureInfo.InvariantCulture, "Junct X Y & Text X Y={0},{1},{0},{1}", XY[0], XY[1]));
      for (int i = 0; i < nUpRiverReaches; i++)
        tw.WriteLine("Up River,Reach=" + HECRAS4p10_RiverReach.PadNames(UpRiverReaches[i]));
      for (int i = 0; i < nDnRiverReaches; i++)
        tw.WriteLine("Dn River,Reach=" + HECRAS4p10_RiverReach.PadNames(DnRiverReaches[i]));
      for (int i = 0; i < nUpRiverReaches + nDnRiverReaches - 1; i++)
        tw.WriteLine("Junc L&A=" + HECRAS4p10_Node.FC(LengthAcross[i]) + ",0");
      tw.WriteLine();
    }
  }
}
