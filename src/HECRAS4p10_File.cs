using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace EvnoMex
{
  public class HECRAS4p10_File
  {
    public string FileName = "";
    public string FilePath = "";
    public string GeomTitle = "";
    public int nRiverReaches;
    public HECRAS4p10_RiverReach[] RiverReaches = new HECRAS4p10_RiverReach[0];
    public int nJunctions;
    public HECRAS4p10_Junction[] Junctions = new HECRAS4p10_Junction[0];
    public int nXsections;
    public HECRAS4p10_Xsection[] Xsections = new HECRAS4p10_Xsection[0];
    public int nBridges;
    public HECRAS4p10_Bridge[] Bridges = new HECRAS4p10_Bridge[0];
    public int nCulverts;
    public HECRAS4p10_Culvert[] Culverts = new HECRAS4p10_Culvert[0];
    public int nInStructs;
    public HECRAS4p10_InStruct[] InStructs = new HECRAS4p10_InStruct[0];
    public int nPumps;
    public HECRAS4p10_Pump[] Pumps = new HECRAS4p10_Pump[0];
    /// <summary>x-left, x-right, y-top, y-bottom of all reach vertices.</summary>
    public double[] ViewingRectangle = new double[4];

    /// <summary>
    /// FileName when FilePath holds no such file, else the first free name adding _1, _2, ...
    /// before the extension.
    /// </summary>
    public string FindNextAvailableFileName()
    {
      string name = FileName;
      for (int i = 1; File.Exists(Path.Combine(FilePath, name)); i++)
        name = Path.GetFileNameWithoutExtension(FileName) + "_" + i + Path.GetExtension(FileName);
      return name;
    }

    public void EvalViewingRectangle()
    {
      double[] r = { double.MaxValue, double.MinValue, double.MinValue, double.MaxValue };
      for (int i = 0; i < nRiverReaches; i++)
      {
        for (int j = 0; j < RiverReaches[i].nVertices; j++)
        {
          PointL p = RiverReaches[i].Vertices[j];
          r[0] = Math.Min(r[0], p.X);
          r[1] = Math.Max(r[1], p.X);
          r[2] = Math.Max(r[2], p.Y);
          r[3] = Math.Min(r[3], p.Y);
        }
      }
      ViewingRectangle = r;
    }

    /// <summary>
    /// The nodes written on the reaches: the first nXsections, nBridges, nCulverts and nInStructs.
    /// </summary>
    List<HECRAS4p10_Node> GetNodes()
    {
      List<HECRAS4p10_Node> a = new List<HECRAS4p10_Node>();
      a.AddRange(Xsections.Take(nXsections));
      a.AddRange(Bridges.Take(nBridges));
      a.AddRange(Culverts.Take(nCulverts));
      a.AddRange(InStructs.Take(nInStructs));
      return a;
    }

    /// <summary>
    /// One line for each river, reach and station text holding more than one node; "" when none.
    /// </summary>
    public string ReportFeaturesAtSameStation()
    {
      string[] keys = GetNodes().Select(x => x.RiverReachNames[0] + "," + x.RiverReachNames[1] + "," + x.sStation).ToArray();
      string s = "";
      for (int i = 0; i < keys.Length; i++)
      {
        int n = keys.Count(k => k == keys[i]);
        if (n > 1 && Array.IndexOf(keys, keys[i]) == i)
          s += "   " + keys[i] + ": " + n + " features" + Environment.NewLine;
      }
      return s;
    }

    /// <summary>
    /// Writes the geometry file: header, junctions, each reach with its nodes upstream to
    /// downstream, pump stations, footer. Returns "" or the error text.
    /// </summary>
    public string Write(bool okAppend)
    {
      string path = Path.Combine(FilePath, FileName);
      try
      {
        using (StreamWriter tw = new StreamWriter(path, okAppend))
        {
          tw.NewLine = "\r\n";
          tw.WriteLine("Geom Title=" + GeomTitle);
          tw.WriteLine("Program Version=4.10");
          tw.WriteLine(string.Format(CultureInfo.InvariantCulture, "Viewing Rectangle= {0} , {1} , {2} , {3} ",
                                     ViewingRectangle[0], ViewingRectangle[1], ViewingRectangle[2], ViewingRectangle[3]));
          tw.WriteLine();
          for (int i = 0; i < nJunctions; i++)
            Junctions[i].Write(tw);
          List<HECRAS4p10_Node> nodes = GetNodes();
          for (int i = 0; i < nRiverReaches; i++)
          {
            RiverReaches[i].Write(tw);
            // OrderByDescending is stable: nodes at the same station keep their list order.
            foreach (HECRAS4p10_Node node in nodes.Where(x => x.kRiverReaches == i).OrderByDescending(x => x.fStation))
              node.Write(tw);
          }
          for (int i = 0; i < nPumps; i++)
            Pumps[i].Write(tw);
          tw.WriteLine("Chan Stop Cuts=-1 ");
          tw.WriteLine();
          tw.WriteLine();
          tw.WriteLine();
          tw.WriteLine("Use User Specified Reach Order=0");
          for (int i = 0; i < nRiverReaches; i++)
            tw.WriteLine("User Specified Reach Order=" + HECRAS4p10_RiverReach.PadNames(RiverReaches[i].Names));
          tw.WriteLine("GIS Ratio Cuts To Invert=-1");
        }
      }
      catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
      {
        return "Error while writing the HEC-RAS file " + path + ": " + e.Message;
      }
      return "";
    }
  }
}
