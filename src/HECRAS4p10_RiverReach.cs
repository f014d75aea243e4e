using System;

namespace EvnoMex
{
  public class HECRAS4p10_RiverReach
  {
    /// <summary>River and reach name.</summary>
    public string[] Names = new string[2];
    public int nVertices;
    public PointL[] Vertices = new PointL[0];
  }
}
