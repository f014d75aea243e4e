/*
 * Parses a MIKE 11 network file into branches and five kinds of structures. Read loads all lines,
 * strips comments, and builds a tree of Sect objects on a stack of open sections. It then takes
 * the branches and the [STRUCTURE_MODULE] entries from the first [MIKE_11_Network_editor] section
 * and puts them into private lists. ToArrays later filters those lists into the public arrays.
 * Errors are added to sMessages and end Read with OkRead false. Sub and Key return empty results,
 * and D returns 0, so a missing optional key yields zeros rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace EvnoMex
{
  /// <summary>
  /// Reads a MIKE 11 network file (PFS text): the branches with their points, and the weirs,
  /// culverts, bridges, control structures and pumps of [STRUCTURE_MODULE].
  /// </summary>
  public class MIKE11_NWK_file
  {
    /// <summary>
    /// Becomes true only when Read reaches its end; every early return on an error leaves it false.
    /// </summary>
    public bool OkRead;
    public string sMessages = "";
    public string FileName = "";
    public string FilePath = "";
    public ToolStripProgressBar ToolStripProgressBar1;
    public MIKE11_Branch[] brA = new MIKE11_Branch[0];
    public MIKE11_Weir[] wA = new MIKE11_Weir[0];
    public MIKE11_Culvert[] cA = new MIKE11_Culvert[0];
    public MIKE11_Bridge[] bA = new MIKE11_Bridge[0];
    public MIKE11_ControlStr[] csA = new MIKE11_ControlStr[0];
    public MIKE11_Pump[] pA = new MIKE11_Pump[0];

    /// <summary>
    /// Read fills these lists and clears them first, so a second Read replaces the earlier content
    /// instead of adding to it.
    /// </summary>
    List<MIKE11_Branch> _branches = new List<MIKE11_Branch>();
    List<MIKE11_Weir> _weirs = new List<MIKE11_Weir>();
    List<MIKE11_Culvert> _culverts = new List<MIKE11_Culvert>();
    List<MIKE11_Bridge> _bridges = new List<MIKE11_Bridge>();
    List<MIKE11_ControlStr> _controlStrs = new List<MIKE11_ControlStr>();
    List<MIKE11_Pump> _pumps = new List<MIKE11_Pump>();

    /// <summary>`-1e-155`: a value that is not set.</summary>
    const double NotSet = -1e-155;

    /// <summary>
    /// A PFS section: its keyword lines (name, values) and sub-sections, in file order. A missing
    /// sub-section or keyword gives an empty one, so optional parts need no checks.
    /// </summary>
    class Sect
    {
      public string Name = "";
      public List<string> KeyNames = new List<string>();
      public List<string[]> KeyValues = new List<string[]>();
      public List<Sect> Sects = new List<Sect>();

      /// <summary>
      /// Matches names ignoring case and keeps every match in file order.
      /// </summary>
      public List<Sect> All(string name)
      {
        return Sects.FindAll(s => s.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
      }
      public Sect Sub(string name)
      {
        // Only the first section of that name is used; later ones with the same name are ignored
        // by Sub.
        return Sects.Find(s => s.Name.Equals(name, StringComparison.OrdinalIgnoreCase)) ?? new Sect();
      }
      public List<string[]> KeyAll(string name)
      {
        List<string[]> values = new List<string[]>();
        for (int i = 0; i < KeyNames.Count; i++)
        {
          if (KeyNames[i].Equals(name, StringComparison.OrdinalIgnoreCase))
            values.Add(KeyValues[i]);
        }
        return values;
      }
      /// <summary>
      /// Uses only the first keyword line of that name; the empty array makes S and D give "" and
      /// 0.
      /// </summary>
      public string[] Key(string name)
      {
        List<string[]> values = KeyAll(name);
        return (values.Count > 0) ? values[0] : new string[0];
      }
    }

    public void Read(string path, string fileName)
    {
      FilePath = path;
      FileName = fileName;
      OkRead = false;
      _branches.Clear();
      _weirs.Clear();
      _culverts.Clear();
      _bridges.Clear();
      _controlStrs.Clear();
      _pumps.Clear();
      string[] lines;
      try
      {
        lines = File.ReadAllLines(Path.Combine(path, fileName), Encoding.Default);
      }
      catch (Exception ex)
      {
        // A file that cannot be read stops here, leaving OkRead false and the lists empty.
        Message("Error: " + ex.Message);
        return;
      }
      if (ToolStripProgressBar1 != null)
      {
        ToolStripProgressBar1.Value = 0;
        ToolStripProgressBar1.Maximum = 100;
      }

      // The bottom entry is an unnamed root that holds the top-level sections and is never popped;
      // the last entry is the section new lines belong to.
      List<Sect> stack = new List<Sect> { new Sect() };
      for (int i = 0; i < lines.Length; i++)
      {
        if (ToolStripProgressBar1 != null && ToolStripProgressBar1.Value != 100 * i / lines.Length)
          ToolStripProgressBar1.Value = 100 * i / lines.Length;
        string t = StripComment(lines[i]);
        Sect current = stack[stack.Count - 1];
        // Requiring e > 0 skips lines with no '=' or a leading '='; blank and other lines match no
        // branch below and are dropped.
        int e = t.IndexOf('=');
        if (t.StartsWith("[") && t.EndsWith("]"))
        {
          Sect s = new Sect();
          s.Name = t.Substring(1, t.Length - 2).Trim();
          current.Sects.Add(s);
          stack.Add(s);
        }
        else if (t.Equals("EndSect", StringComparison.OrdinalIgnoreCase))
        {
          // An EndSect with only the root open has nothing to close, so parsing stops.
          if (stack.Count == 1)
          {
            Message("Error: EndSect without an open section at line " + (i + 1));
            return;
          }
          stack.RemoveAt(stack.Count - 1);
        }
        else if (e > 0)
        {
          current.KeyNames.Add(t.Substring(0, e).Trim());
          current.KeyValues.Add(SplitValues(t.Substring(e + 1)));
        }
      }
      // At the end of the file only the root may remain open; the error names the innermost
      // unclosed section.
      if (stack.Count > 1)
      {
        Message("Error: section [" + stack[stack.Count - 1].Name + "] is not closed");
        return;
      }
      if (stack[0].All("MIKE_11_Network_editor").Count == 0)
      {
        Message("Error: no [MIKE_11_Network_editor] section");
        return;
      }
      Sect nwk = stack[0].Sub("MIKE_11_Network_editor");

      // Points are keyed by their first value; a repeated ID keeps the last line. Values 1, 2 and
      // 4 give x, y and chainage.
      Dictionary<string, string[]> points = new Dictionary<string, string[]>();
      foreach (string[] v in nwk.Sub("POINTS").KeyAll("point"))
        points[S(v, 0)] = v;
      foreach (Sect s in nwk.Sub("BRANCHES").All("branch"))
      {
        MIKE11_Branch b = new MIKE11_Branch();
        string[] v = s.Key("definitions");
        b.Name = S(v, 0);
        b.TopoId = S(v, 1);
        b.ChainUp = D(v, 2);
        b.ChainDn = D(v, 3);
        b.BranchType = (int)D(v, 6);
        v = s.Key("connections");
        b.BranchNameConnUp = S(v, 0);
        // A connection counts only when the name is non-empty and is not the not-set marker.
        b.OkConnUp = b.BranchNameConnUp.Length > 0 && !IsNotSet(b.BranchNameConnUp);
        b.BranchChainConnUp = D(v, 1);
        b.BranchNameConnDn = S(v, 2);
        b.OkConnDn = b.BranchNameConnDn.Length > 0 && !IsNotSet(b.BranchNameConnDn);
        b.BranchChainConnDn = D(v, 3);
        // The branch's points key lists point IDs; one missing from [POINTS] stops the whole read.
        v = s.Key("points");
        b.PointX = new double[v.Length];
        b.PointY = new double[v.Length];
        b.PointChain = new double[v.Length];
        for (int i = 0; i < v.Length; i++)
        {
          string[] p;
          if (!points.TryGetValue(v[i], out p))
          {
            Message("Error: branch '" + b.Name + "' names point " + v[i] + ", which [POINTS] lacks");
            return;
          }
          b.PointX[i] = D(p, 1);
          b.PointY[i] = D(p, 2);
          b.PointChain[i] = D(p, 4);
        }
        _branches.Add(b);
      }
      if (_branches.Count == 0)
      {
        Message("Error: no branch in [BRANCHES]");
        return;
      }

      // Without [STRUCTURE_MODULE] this is an empty section, so all the structure loops run zero
      // times without error.
      Sect sm = nwk.Sub("STRUCTURE_MODULE");
      double[][] t2;
      foreach (Sect s in sm.Sub("WEIR").All("weir_data"))
      {
        MIKE11_Weir w = new MIKE11_Weir();
        SetLocation(w, s.Key("Location"));
        string[] v = s.Key("Attributes");
        w.weirType = (int)D(v, 0);
        // Always five values; missing ones become 0.
        w.formulaParam = Ds(s.Key("WeirFormulaParam"), 5);
        w.geometryType = (int)D(s.Sub("Geometry").Key("Attributes"), 0);
        t2 = Columns(s.Sub("Geometry").Sub("Level_Width"), "Data", 2);
        w.levels = t2[0];
        w.widths = t2[1];
        _weirs.Add(w);
      }
      foreach (Sect s in sm.Sub("CULVERTS").All("culvert_data"))
      {
        MIKE11_Culvert c = new MIKE11_Culvert();
        SetLocation(c, s.Key("Location"));
        string[] v = s.Key("Attributes");
        c.invertUp = D(v, 0);
        c.invertDn = D(v, 1);
        c.length = D(v, 2);
        c.manningN = D(v, 3);
        c.nCulverts = (int)D(v, 4);
        Sect g = s.Sub("Geometry");
        c.geometryType = (int)D(g.Key("Type"), 0);
        c.rectWidth = D(g.Key("Rectangular"), 0);
        c.rectHeight = D(g.Key("Rectangular"), 1);
        c.diameter = D(g.Key("Cicular_Diameter"), 0);
        t2 = Columns(g.Sub("Irregular"), "Data", 2);
        c.levels = t2[0];
        c.widths = t2[1];
        v = s.Key("HeadLossFactors");
        // Passing v.Length keeps every value given, whatever their number.
        c.headLossFactors = Ds(v, v.Length);
        _culverts.Add(c);
      }
      foreach (Sect s in sm.Sub("BRIDGE").All("bridge_data"))
      {
        MIKE11_Bridge b = new MIKE11_Bridge();
        // Bridges read their location from separate keys rather than a Location line, so
        // SetLocation is not used here.
        b.branchName = S(s.Key("BranchName"), 0);
        b.chainage = D(s.Key("Chainage"), 0);
        b.label = S(s.Key("ID"), 0);
        b.bridgeType = (int)D(s.Key("Type"), 0);
        b.levelTop = D(s.Sub("Overflow").Key("LevelTop"), 0);
        b.overflowLength = D(s.Sub("Overflow").Key("Length"), 0);
        b.levelBottom = D(s.Sub("Submergence").Key("LevelBottom"), 0);
        // Each Row gives x, z and resistance for the upstream opening; XZResMarkDown below is the
        // downstream one.
        t2 = Columns(s.Sub("GeoFHWA").Sub("XZResMark"), "Row", 3);
        b.xUp = t2[0];
        b.zUp = t2[1];
        b.rUp = t2[2];
        t2 = Columns(s.Sub("GeoFHWA").Sub("XZResMarkDown"), "Row", 3);
        b.xDn = t2[0];
        b.zDn = t2[1];
        b.rDn = t2[2];
        _bridges.Add(b);
      }
      foreach (Sect s in sm.Sub("CONTROL_STR").All("control_str_data"))
      {
        MIKE11_ControlStr cs = new MIKE11_ControlStr();
        SetLocation(cs, s.Key("Location"));
        string[] v = s.Key("Attributes");
        // Only Attributes values 0, 1, 3, 4, 9 and 10 are read; the others are skipped.
        cs.gateType = (int)D(v, 0);
        cs.nGates = (int)D(v, 1);
        cs.gateWidth = D(v, 3);
        cs.sillLevel = D(v, 4);
        cs.maxLevel = D(v, 9);
        cs.gateHeight = D(v, 10);
        v = s.Key("RadialGateParam");
        cs.radialGateParam = Ds(v, v.Length);
        _controlStrs.Add(cs);
      }
      foreach (Sect s in sm.Sub("PUMPS").All("pump_data"))
      {
        MIKE11_Pump p = new MIKE11_Pump();
        SetLocation(p, s.Key("Location"));
        string[] v = s.Key("Attributes");
        p.pumpType = (int)D(v, 0);
        p.startLevel = D(v, 1);
        p.stopLevel = D(v, 2);
        p.discharge = D(v, 3);
        // In each Q_dH row the first value is the head difference and the second the discharge.
        t2 = Columns(s.Sub("Q_dH"), "Data", 2);
        p.dH = t2[0];
        p.Q = t2[1];
        _pumps.Add(p);
      }
      OkRead = true;
    }

    /// <summary>
    /// The arrays from what was read: structures only when okStructures; link channels (branch
    /// type 1) only when okLinkChannels, else each one left out is named in sMessages.
    /// </summary>
    public void ToArrays(bool okStructures, bool okLinkChannels)
    {
      // The link channels are filtered here rather than in Read, so later calls with other flags
      // see every branch read.
      List<MIKE11_Branch> branches = new List<MIKE11_Branch>();
      foreach (MIKE11_Branch b in _branches)
      {
        if (b.BranchType == 1 && !okLinkChannels)
          Message("Warning: link channel '" + b.Name + "' left out, HEC-RAS has none");
        else
          branches.Add(b);
      }
      brA = branches.ToArray();
      // Each call builds new arrays from the lists; the structure objects themselves are the ones
      // Read created.
      wA = okStructures ? _weirs.ToArray() : new MIKE11_Weir[0];
      cA = okStructures ? _culverts.ToArray() : new MIKE11_Culvert[0];
      bA = okStructures ? _bridges.ToArray() : new MIKE11_Bridge[0];
      csA = okStructures ? _controlStrs.ToArray() : new MIKE11_ControlStr[0];
      pA = okStructures ? _pumps.ToArray() : new MIKE11_Pump[0];
    }

    void Message(string s)
    {
      // Entries are separated by newlines and each starts with a space, e.g. " Error: a" then
      // newline and " Warning: b".
      sMessages += ((sMessages.Length > 0) ? Environment.NewLine : "") + " " + s;
    }

    /// <summary>`Location = branch, chainage, 'ID', 'TopoID'`: the first three.</summary>
    static void SetLocation(MIKE11_Structure st, string[] v)
    {
      // The fourth Location value (the topo ID) is not read.
      st.branchName = S(v, 0);
      st.chainage = D(v, 1);
      st.label = S(v, 2);
    }

    static string S(string[] v, int i)
    {
      return (i < v.Length) ? v[i] : "";
    }

    /// <summary>Value i as a number; 0 when missing, empty or not set.</summary>
    static double D(string[] v, int i)
    {
      double d;
      // Parsed with the invariant culture, so a decimal point is always '.'; a missing,
      // non-numeric or not-set value gives 0.
      return (i < v.Length && double.TryParse(v[i], NumberStyles.Float, CultureInfo.InvariantCulture, out d) && d != NotSet) ? d : 0;
    }

    static double[] Ds(string[] v, int n)
    {
      double[] a = new double[n];
      for (int i = 0; i < n; i++)
        a[i] = D(v, i);
      return a;
    }

    static bool IsNotSet(string s)
    {
      double d;
      // Exact comparison works because parsing "-1e-155" yields the same double as the constant.
      return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) && d == NotSet;
    }

    /// <summary>The first nCol columns of the table rows `key = ...`; a row whose first value is not set is skipped.</summary>
    static double[][] Columns(Sect s, string key, int nCol)
    {
      List<string[]> rows = s.KeyAll(key);
      // Rows are dropped before the arrays are sized, so every column has the same length.
      rows.RemoveAll(v => IsNotSet(S(v, 0)));
      double[][] t = new double[nCol][];
      for (int j = 0; j < nCol; j++)
      {
        // A short row leaves its missing cells at 0 through D.
        t[j] = new double[rows.Count];
        for (int i = 0; i < rows.Count; i++)
          t[j][i] = D(rows[i], j);
      }
      return t;
    }

    /// <summary>The line without its `//` comment (one outside quotes), trimmed.</summary>
    static string StripComment(string line)
    {
      bool okQuote = false;
      // Stopping one character early keeps line[i + 1] in range. For example, "x = 'a//b' // note"
      // becomes "x = 'a//b'".
      for (int i = 0; i < line.Length - 1; i++)
      {
        if (line[i] == '\'')
          okQuote = !okQuote;
        else if (!okQuote && line[i] == '/' && line[i + 1] == '/')
          return line.Substring(0, i).Trim();
      }
      return line.Trim();
    }

    /// <summary>Keyword values split on the commas outside '...' and |...|; the quotes of a string are removed.</summary>
    static string[] SplitValues(string s)
    {
      List<string> values = new List<string>();
      // A space means outside any quote; inside one, only the same character closes it, so '|'
      // inside '...' does not count.
      char quote = ' ';
      int start = 0;
      // The pass at i == s.Length adds the last value. An empty string gives one empty value, and
      // a trailing comma gives a final empty value.
      for (int i = 0; i <= s.Length; i++)
      {
        if (i == s.Length || (s[i] == ',' && quote == ' '))
        {
          string v = s.Substring(start, i - start).Trim();
          // Only single quotes wrapping the whole trimmed value are removed; |...| values keep
          // their bars.
          if (v.Length > 1 && v[0] == '\'' && v[v.Length - 1] == '\'')
            v = v.Substring(1, v.Length - 2);
          values.Add(v);
          start = i + 1;
        }
        else if (s[i] == '\'' || s[i] == '|')
          quote = (quote == ' ') ? s[i] : (quote == s[i]) ? ' ' : quote;
      }
      return values.ToArray();
    }
  }
}
