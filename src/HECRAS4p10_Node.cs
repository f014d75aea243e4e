using System;
using System.Globalization;
using System.IO;

namespace EvnoMex
{
  /// <summary>
  /// What every node of a HEC-RAS reach holds (cross section, bridge, culvert, inline structure,
  /// and the pump station's place), and the fixed-width number fields the geometry file uses.
  /// </summary>
  public class HECRAS4p10_Node
  {
    public string[] RiverReachNames;
    public int kRiverReaches;
    /// <summary>Index of the section upstream and downstream of this node; -1 for none.</summary>
    public int kXsectionUp = -1;
    public int kXsectionDn = -1;
    /// <summary>River station in station units, and its text (the RS).</summary>
    public float fStation;
    public string sStation = "";
    public string Desc = "";
    /// <summary>MIKE 11 chainage, and the length along the reach line from which distances are taken.</summary>
    public double Chainage;
    public double ChainageFromGIS_CutLine;

    public HECRAS4p10_Node(string[] riverReachNames, int kRiverReaches, int kXsection)
    {
      RiverReachNames = Math1D.Copy(riverReachNames);
      this.kRiverReaches = kRiverReaches;
      kXsectionUp = kXsection;
      kXsectionDn = kXsection;
    }

    /// <summary>
    /// Writes the node's block, ended by a blank line.
    /// </summary>
    public virtual void Write(TextWriter tw) { }

    /// <summary>
    /// Shortest text of v in at most `width` characters: as many decimals as fit, trailing zeros
    /// and, 8 wide, the leading zero of a fraction dropped (`.07`, `-.28`); right aligned.
    /// </summary>
    public static string F8(double v, int width = 8)
    {
      string s = "";
      for (int nDec = (width == 8) ? 6 : 15; nDec >= 0; nDec--)
      {
        s = v.ToString("0." + new string('#', nDec), CultureInfo.InvariantCulture);
        if (s == "-0") s = "0";
        if (width == 8 && s.StartsWith("0.")) s = s.Substring(1);
        else if (width == 8 && s.StartsWith("-0.")) s = "-" + s.Substring(2);
        if (s.Length <= width) break;
      }
      // A value whose integer part alone does not fit (the form's 1E10 dummy crest) is written in exponent form.
      if (s.Length > width)
        s = v.ToString("0.##E+0", CultureInfo.InvariantCulture);
      return s.PadLeft(width);
    }
    public static string F16(double v) { return F8(v, 16); }

    /// <summary>
    /// Shortest text for comma fields (up to 6 decimals).
    /// </summary>
    public static string FC(double v)
    {
      return v.ToString("0.######", CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// A float to 7 significant digits, with no trailing zeros (4199.475, not 4199.475098).
    /// </summary>
    public static string FC(float v)
    {
      return ((decimal)v).ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Writes n values 8 wide, nPerLine to a line; NaN is written as 8 spaces.
    /// </summary>
    public static void WriteBlock(TextWriter tw, float[] values, int n, int nPerLine = 10)
    {
      for (int i = 0; i < n; i += nPerLine)
      {
        string s = "";
        for (int j = i; j < n && j < i + nPerLine; j++)
          s += float.IsNaN(values[j]) ? "        " : F8(values[j]);
        tw.WriteLine(s);
      }
    }

    /// <summary>
    /// The first of the n nodes on that river within tol of the chainage; -1.
    /// </summary>
    public static int FindAt(string river, double chainage, double tol, HECRAS4p10_Node[] a, int n)
    {
      for (int i = 0; i < n; i++)
      {
        if (a[i].RiverReachNames[0] == river && Math0D.IsEqualTol(a[i].Chainage, chainage, tol))
          return i;
      }
      return -1;
    }

    /// <summary>
    /// Type line (no reach lengths) and the description of a structure node.
    /// </summary>
    public static void WriteNodeStart(TextWriter tw, HECRAS4p10_Node node, int type)
    {
      tw.WriteLine("Type RM Length L Ch R = " + type + " ," + node.sStation.PadRight(8) + ",,,");
      if (node.Desc.Length > 0)
      {
        tw.WriteLine("BEGIN DESCRIPTION:");
        tw.WriteLine(node.Desc);
        tw.WriteLine("END DESCRIPTION:");
      }
    }

    /// <summary>
    /// Writes n (a, b) pairs 8 wide, 10 values to a line.
    /// </summary>
    public static void WritePairs(TextWriter tw, float[] a, float[] b, int n)
    {
      float[] v = new float[2 * n];
      for (int i = 0; i < n; i++)
      {
        v[2 * i] = a[i];
        v[2 * i + 1] = b[i];
      }
      WriteBlock(tw, v, 2 * n);
    }
  }
}
