using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace EvnoMex
{
  /// <summary>
  /// Reads the MIKE 11 cross section raw text export: per section the topo ID, branch name and chainage
  /// lines, keyword / value lines, `PROFILE n` with n point lines, and a closing line of asterisks.
  /// </summary>
  public class MIKE11_XNS_raw_file
  {
    public bool OkRead;
    public string sMessages = "";
    public ToolStripProgressBar ToolStripProgressBar1;
    public MIKE11_Xsection[] XSa = new MIKE11_Xsection[0];

    static readonly char[] _blanks = { ' ', '\t' };

    /// <summary>
    /// Any line that does not parse, or a PROFILE count that does not match its point lines, stops the
    /// read: OkRead stays false, XSa empty, and sMessages gets the line number.
    /// </summary>
    public void Read(string path, string fileName)
    {
      XSa = new MIKE11_Xsection[0];
      OkRead = false;
      string[] lines;
      try
      {
        lines = File.ReadAllLines(Path.Combine(path, fileName), Encoding.Default);
      }
      catch (Exception ex)
      {
        sMessages += "Cross section file not opened: " + ex.Message + Environment.NewLine;
        return;
      }
      if (ToolStripProgressBar1 != null)
        ToolStripProgressBar1.Maximum = lines.Length;

      List<MIKE11_Xsection> list = new List<MIKE11_Xsection>();
      int i = 0;
      try
      {
        while (i < lines.Length)
        {
          if (lines[i].Trim().Length == 0)
          {
            i++;
            continue;
          }
          if (ToolStripProgressBar1 != null)
            ToolStripProgressBar1.Value = i;
          MIKE11_Xsection xs = new MIKE11_Xsection();
          xs.TopoId = lines[i++].TrimEnd();
          xs.BranchName = lines[i++].TrimEnd();
          xs.Chainage = D(lines[i]);
          for (i++; i < lines.Length && !lines[i].StartsWith("*"); i++)
          {
            string key = lines[i].Trim();
            if (key.StartsWith("PROFILE"))
              ReadProfile(xs, lines, ref i);
            else if (key.StartsWith("H-LEVELS"))
              i += int.Parse(key.Substring(8), CultureInfo.InvariantCulture);
            else
            {
              string s = lines[++i];
              if (key == "DATUM")
                xs.Datum = D(s);
              else if (key == "SECTION ID")
                xs.XsId = s.Trim();
              else if (key == "RESISTANCE NUMBERS")
              {
                string[] t = s.Split(_blanks, StringSplitOptions.RemoveEmptyEntries);
                xs.ResistanceDistribution = int.Parse(t[0], CultureInfo.InvariantCulture);
                xs.ResistanceFormulation = int.Parse(t[1], CultureInfo.InvariantCulture);
                for (int k = 0; k < 5; k++)
                  xs.ResistanceNumbers[k] = D(t[k + 2]);
              }
            }
          }
          i++;
          list.Add(xs);
        }
      }
      catch (Exception ex)
      {
        sMessages += "Line " + (i + 1) + " of " + fileName + " not read: " + ex.Message + Environment.NewLine;
        return;
      }
      if (list.Count == 0)
      {
        sMessages += "No cross section in the " + lines.Length + " lines of " + fileName + Environment.NewLine;
        return;
      }
      XSa = list.ToArray();
      OkRead = true;
    }

    /// <summary>
    /// Reads `PROFILE n` at line i and its n point lines `x z resistance <#mask> ...`; i ends on the last one.
    /// Values wide enough to merge are taken from the F10.3 columns.
    /// </summary>
    static void ReadProfile(MIKE11_Xsection xs, string[] lines, ref int i)
    {
      int n = int.Parse(lines[i].Trim().Substring(7), CultureInfo.InvariantCulture);
      int m = 0;
      while (i + 1 + m < lines.Length && IsPointLine(lines[i + 1 + m]))
        m++;
      if (m != n)
        throw new FormatException("PROFILE " + n + " does not match its " + m + " point lines");
      xs.nP = n;
      xs.X = new double[n];
      xs.Z = new double[n];
      xs.R = new double[n];
      xs.Marker = new int[n];
      for (int k = 0; k < n; k++)
      {
        string s = lines[++i];
        int j = s.IndexOf("<#");
        string[] t = s.Substring(0, j).Split(_blanks, StringSplitOptions.RemoveEmptyEntries);
        if (t.Length != 3)
          t = new string[] { s.Substring(0, 10), s.Substring(10, 10), s.Substring(20, 10) };
        xs.X[k] = D(t[0]);
        xs.Z[k] = D(t[1]);
        xs.R[k] = D(t[2]);
        xs.Marker[k] = int.Parse(s.Substring(j + 2, s.IndexOf('>', j) - j - 2), CultureInfo.InvariantCulture);
      }
    }

    static bool IsPointLine(string s)
    {
      s = s.TrimStart();
      return s.Length > 0 && (char.IsDigit(s[0]) || s[0] == '-' || s[0] == '.');
    }

    static double D(string s)
    {
      return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
    }
  }
}
