using System;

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

    public string FindNextAvailableFileName() { throw new NotImplementedException(); }
    public void EvalViewingRectangle() { throw new NotImplementedException(); }
    public string ReportFeaturesAtSameStation() { throw new NotImplementedException(); }
    public string Write(bool okAppend) { throw new NotImplementedException(); }
  }
}
