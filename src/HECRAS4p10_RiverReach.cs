using System;
using System.Globalization;
using System.IO;

namespace EvnoMex
{
  public class HECRAS4p10_RiverReach
  {
    /// <summary>River and reach name.</summary>
    public string[] Names = new string[2];
    public int nVertices;
    public PointL[] Vertices = new PointL[0];

    /// <summary>
    /// River and reach, each padded to 16: `river           ,reach           `.
    /// </summary>
    public static string PadNames(string[] names)
    {
      return names[0].PadRight(16) + "," + names[1].PadRight(16);
    }

    /// <summary>
    /// Writes the reach header block (vertices 16 wide, two points a line), ended by a blank line;
    /// the label sits on the middle vertex.
    /// </summary>
    public void Write(TextWriter tw)
    {
      tw.WriteLine("River Reach=" + PadNames(Names));
      tw.WriteLine("Reach XY= " + nVertices + " ");
      for (int i = 0; i < nVertices; i += 2)
      {
        string s = HECRAS4p10_Node.F16(Vertices[i].X) + HECRAS4p10_Node.F16(Vertices[i].Y);
        if (i + 1 < nVertices)
          s += HECRAS4p10_Node.F16(Vertices[i + 1].X) + HECRAS4p10_Node.F16(Vertices[i + 1].Y);
        tw.WriteLine(s);
      }
      PointL p = (nVertices > 0) ? Vertices[nVertices / 2] : new PointL(0, 0);
      tw.WriteLine(string.Format(CultureInfo.InvariantCulture, "Rch Text X Y={0},{1}", p.X, p.Y));
      tw.WriteLine("Reverse River Text= 0 ");
      tw.WriteLine();
    }
  }
}
