/*
 * Converts a MIKE11 river model into a HEC-RAS geometry file from a small Windows Forms window;
 * the model is a network nwk11 file plus an optional cross-section text export. The file buttons
 * fill the long-lived _NWKF and _XNS_Raw readers, and Convert is enabled only after the reads it
 * needs succeed. The Convert handler builds reaches, junctions, cross sections, bridges, culverts,
 * inline structures and pumps in a fixed order. It then logs warnings, trims the model when the
 * registration lacks full functionality, and writes it. The unit handlers keep _fElev, _fSta and
 * _sFormatSta current for every scaled value, and _okChanging mutes the path-list handlers while
 * the code changes those lists itself.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace EvnoMex
{
  public class FormMIKE11toHECRAS : System.Windows.Forms.Form
  {
    /// <summary>
    /// Tolerance for treating two MIKE11 chainages as equal, in the metres the log reports them in.
    /// It decides branch-end connections, which reach a section or structure falls on, whether a
    /// section sits at a reach end, and whether two structures share one location. For example,
    /// chainages 1200.003 and 1200.007 differ by 0.004, so they count as the same point.
    /// </summary>
    const Double _chainTol = 0.005;

    /// <summary>
    /// Recently used folders; updateComboBox_Path feeds this one list into both path combo boxes,
    /// so a folder picked for either file appears in both.
    /// </summary>
    FilePathList _pathList;
    /// <summary>
    /// True while the form is changing the path combo boxes or running a file dialog itself. The
    /// two path SelectedIndexChanged handlers do nothing while it is set, so refilling a list does
    /// not open another dialog. Code that refills the lists must set it first and clear it
    /// afterwards.
    /// </summary>
    bool _okChanging;
    Log _logfile;
    /// <summary>
    /// Registration state. Its FilePath array is used as four slots: the executable folder, the
    /// last nwk11 folder, the last xns11 folder, and the toolbox folder, which serves as the
    /// fallback starting directory for both dialogs.
    /// </summary>
    Registration _currentRegistration;
    /// <summary>
    /// Usage counter: nExecutions rises only after a geometry file is written without error, and
    /// Record is called when the form closes.
    /// </summary>
    UsageTracking _UT;

    /// <summary>
    /// Network reader. Its OkRead flag gates the Convert button. Its branch, weir, culvert, bridge,
    /// control-structure and pump arrays are the source for the whole conversion.
    /// </summary>
    MIKE11_NWK_file _NWKF;
    /// <summary>
    /// Cross-section reader. Its sections are converted only when checkBox_XNS11 is ticked, but the
    /// length of XSa also sizes the section array in every run.
    /// </summary>
    MIKE11_XNS_raw_file _XNS_Raw;
    /// <summary>
    /// Length factor from MIKE11 metres to the output unit: 1 for SI and 3.28084 for US customary.
    /// It scales coordinates, distances and river stations, and the gap setting is divided by it to
    /// get back to metres.
    /// </summary>
    float _fElev;
    /// <summary>
    /// Second station factor, applied after _fElev: 1 for metres or feet, 0.001 for kilometres,
    /// 1/5280 for miles.
    /// </summary>
    float _fSta;
    /// <summary>
    /// ToString format for river station text, rebuilt whenever the decimal-places control changes.
    /// The same decimal count sets how far a duplicate weir is shifted.
    /// </summary>
    string _sFormatSta;

    private System.Windows.Forms.MenuStrip menuStrip1;
    private System.Windows.Forms.ToolStripMenuItem licenseToolStripMenuItem;
    private System.Windows.Forms.StatusStrip statusStrip1;
    private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
    private System.Windows.Forms.OpenFileDialog openFileDialog_NWK11File;
    private System.Windows.Forms.OpenFileDialog openFileDialog_XNS11File;
    private System.Windows.Forms.GroupBox groupBox_XNS11;
    private System.Windows.Forms.ComboBox comboBox_XNS11Path;
    private System.Windows.Forms.Label label_XNS11Path;
    private System.Windows.Forms.TextBox textBox_XNS11Name;
    private System.Windows.Forms.Button button_XNS11File;
    private System.Windows.Forms.Label label_XNS11Name;
    private System.Windows.Forms.GroupBox groupBox_NWK11;
    private System.Windows.Forms.ComboBox comboBox_NWK11Path;
    private System.Windows.Forms.Label label_NWK11Path;
    private System.Windows.Forms.TextBox textBox_NWK11Name;
    private System.Windows.Forms.Button button_NWK11File;
    private System.Windows.Forms.Label label_NWK11Name;
    private System.Windows.Forms.CheckBox checkBox_XNS11;
    private System.Windows.Forms.Button button_Execute;
    private System.Windows.Forms.ComboBox comboBox_Units;
    private System.Windows.Forms.Label label_Units;
    private System.Windows.Forms.Label label_RiverStaUnits;
    private System.Windows.Forms.NumericUpDown numericUpDown_RiverStaDec;
    private System.Windows.Forms.Label label_RiverStaDec;
    private System.Windows.Forms.ComboBox comboBox_RiverStaUnits;
    private System.Windows.Forms.TabControl tabControl1;
    private System.Windows.Forms.TabPage tabPage1;
    private System.Windows.Forms.TabPage tabPage2;
    private System.Windows.Forms.NumericUpDown numericUpDown_Gap;
    private System.Windows.Forms.Label label_GapUnit;
    private System.Windows.Forms.Label label_Gap;
    private System.Windows.Forms.CheckBox checkBox_DisplayXs;
    private System.Windows.Forms.CheckBox checkBox_Markers13;
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Sets up registration, usage tracking, the folder lists and both readers, then selects US
    /// customary units. Selecting index 1 fires the units handler, which sets _fElev and selects
    /// miles. That fires the station-unit handler, which sets _fSta and sets the decimals to 3.
    /// Because the designer already set the decimals to 3, ValueChanged does not fire, so the
    /// format handler is called directly at the end to build _sFormatSta.
    /// </summary>
    public FormMIKE11toHECRAS()
    {
      InitializeComponent();
      // Held true while the path lists are first filled, so their change handlers do not open a
      // file dialog during construction.
      _okChanging = true;
      _logfile = new Log();
      _currentRegistration = new Registration("MIKE11toHEC-RAS");
      _currentRegistration.FilePath = new string[4];
      _currentRegistration.FilePath[0] = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
      _currentRegistration.FilePath[3] = Registration.GetGartenixToolboxPath();
      // Needs ToolName and the toolbox folder, so it must be created after FilePath[3] is set.
      _UT = new UsageTracking(_currentRegistration.MacAddress, _currentRegistration.ToolName[0], _currentRegistration.FilePath[3]);
      _currentRegistration.VerifyCodeInFile();
      _pathList = new FilePathList();
      // An op of -1 matches neither file. Each list selects the toolbox folder only because both
      // file-name boxes are still empty.
      updateComboBox_Path(_currentRegistration.FilePath[3], -1);
      _okChanging = false;

      _NWKF = new MIKE11_NWK_file();
      // Both readers report into the form's single progress bar, which the file handlers reset
      // before each read.
      _NWKF.ToolStripProgressBar1 = toolStripProgressBar1;
      _XNS_Raw = new MIKE11_XNS_raw_file();
      _XNS_Raw.ToolStripProgressBar1 = toolStripProgressBar1;
      comboBox_Units.SelectedIndex = 1;
      numericUpDown_RiverStaDec_ValueChanged(null, null);
    }

    /// <summary>
    /// Re-checks the registration file so the About box is shown with freshly verified registration
    /// state.
    /// </summary>
    private void licenseToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      _currentRegistration.VerifyCodeInFile();
      FormAbout formAbout = new FormAbout(_currentRegistration, "Tool to Convert from MIKE11 to HEC-RAS");
      formAbout.ShowDialog();
    }
    /// <summary>
    /// Adds filePath to the shared folder list and refills both path combo boxes from it. op names
    /// the file just chosen: 0 for nwk11, 1 for xns11. That file's box selects filePath, while the
    /// other box keeps its current folder unless it has no file name yet, in which case it also
    /// moves to filePath. With an empty list both boxes are cleared. Callers set _okChanging first,
    /// since clearing and reselecting fires SelectedIndexChanged.
    /// </summary>
    private void updateComboBox_Path(string filePath, int op)
    {
      string[] paths = _pathList.updatePathList(filePath);
      if (paths.Length > 0)
      {
        string selectedPath = "";
        // The current selection is read before Clear, because clearing the items resets
        // SelectedIndex to -1.
        if (op == 0 || textBox_NWK11Name.Text.Length == 0)
          selectedPath = filePath;
        else
          selectedPath = (comboBox_NWK11Path.SelectedIndex == -1) ? "" : comboBox_NWK11Path.Items[comboBox_NWK11Path.SelectedIndex].ToString();

        comboBox_NWK11Path.Items.Clear();
        comboBox_NWK11Path.Items.AddRange(paths);
        // The drop-down width is only changed when maxWidth is positive; otherwise the box keeps
        // its current width.
        if (_pathList.maxWidth > 0)
          comboBox_NWK11Path.DropDownWidth = _pathList.maxWidth;
        comboBox_NWK11Path.SelectedIndex = _pathList.GetIndex(selectedPath);

        if (op == 1 || textBox_XNS11Name.Text.Length == 0)
          selectedPath = filePath;
        else
          selectedPath = (comboBox_XNS11Path.SelectedIndex == -1) ? "" : comboBox_XNS11Path.Items[comboBox_XNS11Path.SelectedIndex].ToString();

        comboBox_XNS11Path.Items.Clear();
        comboBox_XNS11Path.Items.AddRange(paths);
        if (_pathList.maxWidth > 0)
          comboBox_XNS11Path.DropDownWidth = _pathList.maxWidth;
        comboBox_XNS11Path.SelectedIndex = _pathList.GetIndex(selectedPath);
      }
      else
      {
        comboBox_NWK11Path.Items.Clear();
        comboBox_XNS11Path.Items.Clear();
      }
    }
    /// <summary>
    /// Lets the user pick the nwk11 file, reads it into _NWKF and opens the log file beside it. The
    /// dialog starts in the folder selected in the path list. If none is selected, it starts in the
    /// toolbox folder, but only when the dialog has no starting folder yet. On success the folder
    /// is stored, added to both lists and offered to both dialogs. A failed read clears the name
    /// box, and the Convert button is re-evaluated in every case.
    /// </summary>
    private void button_NWK11File_Click(object sender, System.EventArgs e)
    {
      _okChanging = true;
      string path, msg;
      if (comboBox_NWK11Path.SelectedIndex >= 0 && comboBox_NWK11Path.Items.Count > 0)
      { openFileDialog_NWK11File.InitialDirectory = comboBox_NWK11Path.Items[comboBox_NWK11Path.SelectedIndex].ToString(); }
      else
      {
        if (openFileDialog_NWK11File.InitialDirectory.Length == 0 && _currentRegistration.FilePath[3] != null)
        {  openFileDialog_NWK11File.InitialDirectory = _currentRegistration.FilePath[3]; }
      }

      // Re-offers the previous file name, or a wildcard that lists only nwk11 files.
      openFileDialog_NWK11File.FileName = (textBox_NWK11Name.Text.Length > 0) ? textBox_NWK11Name.Text : "*.nwk11";
      toolStripStatusLabel1.Text = "Opening file ...";
      toolStripProgressBar1.Value = 0;

      _logfile.WriteLine("Opening " + groupBox_NWK11.Text + " file ...");

      openFileDialog_NWK11File.Title = groupBox_NWK11.Text;
      openFileDialog_NWK11File.DefaultExt = ".nwk11";
      openFileDialog_NWK11File.Filter = "nwk11 files|*.nwk11|All files|*.*";
      // Any dialog result other than Cancel is treated as a choice.
      if (openFileDialog_NWK11File.ShowDialog() != DialogResult.Cancel)
      {
        textBox_NWK11Name.Text = Path.GetFileName(openFileDialog_NWK11File.FileName);
        path = Path.GetDirectoryName(openFileDialog_NWK11File.FileName);
        _currentRegistration.FilePath[1] = path;
        UpdateInitialDir(path);
        updateComboBox_Path(path, 0);
        // The log is opened in the network file's folder under the network file's name, so each
        // network selection starts its log there.
        _logfile.Open(path, textBox_NWK11Name.Text, "Log file created by MIKE11toHEC-RAS.exe");
        _NWKF.Read(path, textBox_NWK11Name.Text);
        // Reader messages are logged and then cleared, so the same text is not logged again when
        // Convert logs the reader's later messages.
        if (_NWKF.sMessages.Length > 0)
        {
          _logfile.WriteLine(_NWKF.sMessages);
          _NWKF.sMessages = "";
        }
        if (_NWKF.OkRead)
        {
          msg = "nwk11 file read successfully";
          _logfile.WriteLine(" " + msg);
          toolStripStatusLabel1.Text = msg;
          toolStripProgressBar1.Value = toolStripProgressBar1.Maximum;
        }
        else
        {
          // Clearing the name makes later refreshes of the path lists move this box to a newly
          // chosen folder, and the next dialog open with the wildcard.
          textBox_NWK11Name.Text = "";
          msg = "Error while reading the nwk11 file";
          _logfile.WriteLine(msg);
          toolStripStatusLabel1.Text = msg;
        }
      }
      else
      {
        _logfile.WriteLine("Canceled. Input " + groupBox_NWK11.Text + " file not read.");
        toolStripStatusLabel1.Text = "";
      }
      _okChanging = false;
      Enable_button_Execute();
    }
    /// <summary>
    /// Same sequence as the nwk11 picker, but for the cross-section text export, read into
    /// _XNS_Raw. The filter lists txt and dat files, no log is opened, and a cancel also resets the
    /// progress bar.
    /// </summary>
    private void button_XNS11File_Click(object sender, System.EventArgs e)
    {
      _okChanging = true;
      string path, msg;
      if (comboBox_XNS11Path.SelectedIndex >= 0 && comboBox_XNS11Path.Items.Count > 0)
      { openFileDialog_XNS11File.InitialDirectory = comboBox_XNS11Path.Items[comboBox_XNS11Path.SelectedIndex].ToString(); }
      else
      {
        if (openFileDialog_XNS11File.InitialDirectory.Length == 0 && _currentRegistration.FilePath[3] != null)
        {  openFileDialog_XNS11File.InitialDirectory = _currentRegistration.FilePath[3]; }
      }

      openFileDialog_XNS11File.FileName = (textBox_XNS11Name.Text.Length > 0) ? textBox_XNS11Name.Text : "*.txt";
      toolStripStatusLabel1.Text = "Opening file ...";
      toolStripProgressBar1.Value = 0;

      _logfile.WriteLine("Opening " + groupBox_XNS11.Text + " file ...");

      openFileDialog_XNS11File.Title = groupBox_XNS11.Text;
      openFileDialog_XNS11File.DefaultExt = ".txt";
      openFileDialog_XNS11File.Filter = "txt files|*.txt|dat files|*.dat|All files|*.*";
      if (openFileDialog_XNS11File.ShowDialog() != DialogResult.Cancel)
      {
        textBox_XNS11Name.Text = Path.GetFileName(openFileDialog_XNS11File.FileName);
        path = Path.GetDirectoryName(openFileDialog_XNS11File.FileName);
        _currentRegistration.FilePath[2] = path;
        UpdateInitialDir(path);
        updateComboBox_Path(path, 1);
        _XNS_Raw.Read(path, textBox_XNS11Name.Text);
        if (_XNS_Raw.sMessages.Length > 0)
        {
          _logfile.WriteLine(_XNS_Raw.sMessages);
          _XNS_Raw.sMessages = "";
        }
        if (_XNS_Raw.OkRead)
        {
          msg = "xns11 raw file read successfully";
          toolStripStatusLabel1.Text = msg;
          _logfile.WriteLine(" " + msg);
          toolStripProgressBar1.Value = toolStripProgressBar1.Maximum;
        }
        else
        {
          textBox_XNS11Name.Text = "";
          msg = "Error while reading the xns11 raw file";
          _logfile.WriteLine(msg);
          toolStripStatusLabel1.Text = msg;
        }
      }
      else
      {
        _logfile.WriteLine("Canceled. Input " + groupBox_XNS11.Text + " file not read.");
        toolStripStatusLabel1.Text = "";
        toolStripProgressBar1.Value = 0;
      }
      _okChanging = false;
      Enable_button_Execute();
    }
    /// <summary>
    /// Convert needs a successfully read network and, only when cross sections are included, a
    /// successful cross-section read too. For example, a read network with the box ticked and a
    /// failed section read leaves the button disabled, and unticking the box enables it.
    /// </summary>
    private void Enable_button_Execute()
    {
      button_Execute.Enabled = (_NWKF.OkRead && (!checkBox_XNS11.Checked || _XNS_Raw.OkRead));
    }

    /// <summary>
    /// Runs the whole conversion in one pass on the UI thread, calling DoEvents between stages so
    /// the status label repaints. Reaches come first because junctions, sections and structures
    /// refer to them by index. Sections come before structures because structures look up their
    /// neighbouring sections, and bridge sections are inserted before the other structures look up
    /// theirs. okWarning collects any warning for the final message. okWarning1 marks a junction
    /// without exactly one reach on either side. The bar advances eight times against a maximum of
    /// 9, then fills.
    /// </summary>
    private void button_Execute_Click(object sender, System.EventArgs e)
    {
      #region Variables
      int[] iReach, iStack;
      double[] sOffsetPnt;

      int    iBranch, iJunction1;
      int    n;
      string s;
      int    iXsection;
      double df;
      #endregion

      toolStripProgressBar1.Value = 0;
      toolStripProgressBar1.Maximum = 9;
      // Gap in output units. It is divided by _fElev before splitting, so branches are split in
      // metres; for example, 1 ft becomes 0.3048 m.
      float gap = (float)numericUpDown_Gap.Value;

      bool okWarning = false;
      _logfile.WriteLine("Input Parameters for the conversion:");
      _logfile.WriteLine(" " + label_Units.Text + " " + comboBox_Units.SelectedItem.ToString());
      _logfile.WriteLine(" " + label_RiverStaUnits.Text + " " + comboBox_RiverStaUnits.SelectedItem.ToString());
      _logfile.WriteLine(" " + label_RiverStaDec.Text + " " + numericUpDown_RiverStaDec.Value.ToString("0"));
      _logfile.WriteLine(" " + label_Gap.Text + " " + numericUpDown_Gap.Value.ToString("0.#") + " " + label_GapUnit.Text);
      _logfile.WriteLine(" " + checkBox_DisplayXs.Text + "? " + (checkBox_DisplayXs.Checked ? "Yes" : "No"));

      _logfile.WriteLine("Extracting information from nwk11 file ...");
      // Fills the network arrays that every later stage reads; the counts are logged straight
      // after.
      _NWKF.ToArrays(true, false);
      _logfile.WriteLine(" Number of Branches= " + _NWKF.brA.Length);
      _logfile.WriteLine(" Number of Weirs= " + _NWKF.wA.Length);
      _logfile.WriteLine(" Number of Culverts= " + _NWKF.cA.Length);
      _logfile.WriteLine(" Number of Bridges= " + _NWKF.bA.Length);
      _logfile.WriteLine(" Number of Control Structures= " + _NWKF.csA.Length);
      _logfile.WriteLine(" Number of Pumps= " + _NWKF.pA.Length);
      if (_NWKF.sMessages.Length > 0)
      {
        _logfile.WriteLine(_NWKF.sMessages);
        _NWKF.sMessages = "";
      }

      #region HEC_RAS
      HECRAS4p10_File HECRAS4p1 = new HECRAS4p10_File();
      // Output name derived from the network file, for example river.nwk11 becomes river_nwk11.g99
      // in the same folder. That name is then replaced by whatever FindNextAvailableFileName
      // returns. String.Replace is case-sensitive, so only a lower-case .nwk11 is rewritten.
      HECRAS4p1.FileName = _NWKF.FileName.Replace(".nwk11", "_nwk11.g99");
      HECRAS4p1.FilePath = _NWKF.FilePath;
      HECRAS4p1.FileName = HECRAS4p1.FindNextAvailableFileName();
      HECRAS4p1.GeomTitle = _NWKF.FileName;

      toolStripStatusLabel1.Text = "Converting MIKE11 branches ...";
      System.Windows.Forms.Application.DoEvents();
      _logfile.WriteLine(toolStripStatusLabel1.Text);

      // River names are limited to 16 characters. The first pass trims each name and, only while
      // it is still too long, strips spaces, then hyphens, then underscores. For example, 'Main
      // River - North Arm' has 22 characters; losing its spaces gives 18 and losing its hyphen
      // gives 17, so it is still too long and goes to the second pass.
      int nMaxHECRAS = 16;
      string[] sBranchName = new string[_NWKF.brA.Length];
      for (iBranch = 0; iBranch < _NWKF.brA.Length; iBranch++)
      {
        sBranchName[iBranch] = _NWKF.brA[iBranch].Name.Trim();
        string[] sRemove = { " ", "-", "_" };
        for (int i = 0; i < sRemove.Length && sBranchName[iBranch].Length > nMaxHECRAS; i++)
          sBranchName[iBranch] = sBranchName[iBranch].Replace(sRemove[i], "");
      }
      // Names still longer than 16 are cut to 16. If the cut name already appears in the list, the
      // name is cut to 15 and the first digit 0-9 that gives an unused name is appended. Failing
      // that, it is cut to 14 and given the first free two-digit suffix 00-99; if all 100 are
      // taken, the bare 14-character stem is used. For example, two names sharing 16 leading
      // characters become 'MainRiverNorthAr' and then 'MainRiverNorthA0'.
      for (iBranch = 0; iBranch < _NWKF.brA.Length; iBranch++)
      {
        if (sBranchName[iBranch].Length > nMaxHECRAS)
        {
          s = sBranchName[iBranch].Substring(0, nMaxHECRAS);
          if (Math1D.FindFirstIndex(sBranchName, s) > -1)
          {
            s = sBranchName[iBranch].Substring(0, nMaxHECRAS - 1);
            for (n = 0; n < 10 && Math1D.FindFirstIndex(sBranchName, s + n.ToString()) > -1; n++) { }
            if (n < 10)
              s += n.ToString();
            else
            {
              s = sBranchName[iBranch].Substring(0, nMaxHECRAS - 2);
              for (n = 0; n < 100 && Math1D.FindFirstIndex(sBranchName, s + n.ToString("00")) > -1; n++) { }
              if (n < 100)
                s += n.ToString("00");
            }
          }
          sBranchName[iBranch] = s;
          _logfile.WriteLine(" Warning: Branch Name '" + _NWKF.brA[iBranch].Name + "' is renamed to '" + sBranchName[iBranch] + "'");
          okWarning = true;
        }
      }

      // Splits branches into reaches at breaks, with the gap in metres. For each reach, iStack
      // gives the index of its source branch, whose shortened name becomes the river name. iReach
      // gives the reach number, written as 'R' plus the number. sOffsetPnt gives the offset from
      // which river stations are computed as offset minus chainage.
      MIKE11_Branch[] brB = MIKE11_Branch.SubDivideBranchesInBreaks(_NWKF.brA, _chainTol, gap / _fElev, out iStack, out iReach, out sOffsetPnt);
      HECRAS4p1.nRiverReaches = brB.Length;
      HECRAS4p1.RiverReaches = new HECRAS4p10_RiverReach[HECRAS4p1.nRiverReaches];
      for (iBranch = 0; iBranch < HECRAS4p1.nRiverReaches; iBranch++)
      {
        brB[iBranch].EvalPolyline();
        HECRAS4p1.RiverReaches[iBranch] = new HECRAS4p10_RiverReach();
        HECRAS4p1.RiverReaches[iBranch].Names[0] = sBranchName[iStack[iBranch]];
        HECRAS4p1.RiverReaches[iBranch].Names[1] = "R" + iReach[iBranch].ToString("0");
        HECRAS4p1.RiverReaches[iBranch].nVertices = brB[iBranch].nP;
        // A reach with fewer than two vertices is kept in the model but logged, and it raises the
        // overall warning flag.
        if (HECRAS4p1.RiverReaches[iBranch].nVertices < 2)
        {
          _logfile.WriteLine(" Warning: At " + HECRAS4p1.RiverReaches[iBranch].Names[0] + "," + HECRAS4p1.RiverReaches[iBranch].Names[1] +
                              "; number of vertices=" + HECRAS4p1.RiverReaches[iBranch].nVertices +
                              "<2! => you may want to check in MIKE11 that the chainage connections to branch ends, and rerun this tool.");
          okWarning = true;
        }
        // Vertices are scaled to output units and rounded to three decimals; for example, x = 1000
        // m becomes 3280.84 ft.
        HECRAS4p1.RiverReaches[iBranch].Vertices = PointL1D.GetPointLArray(Math1D.RoundD(Math1D.MultFactor(brB[iBranch].Px, _fElev), 3),
                                                                           Math1D.RoundD(Math1D.MultFactor(brB[iBranch].Py, _fElev), 3));
      }
      HECRAS4p1.EvalViewingRectangle();
      _logfile.WriteLine(" Number of reaches = " + HECRAS4p1.nRiverReaches.ToString() + " built from " + _NWKF.brA.Length.ToString() + " MIKE11 branches");

      toolStripProgressBar1.Value += 1;
      toolStripStatusLabel1.Text = "Assigning HEC-RAS Junctions ...";
      System.Windows.Forms.Application.DoEvents();
      _logfile.WriteLine(toolStripStatusLabel1.Text);

      // Each reach can open at most one new junction at each end, so twice the reach count is
      // enough slots. nJunctions counts only committed junctions. A new junction is built in slot
      // nJunctions and becomes permanent only when the count is increased; otherwise the next
      // junction reuses that slot.
      HECRAS4p1.Junctions = new HECRAS4p10_Junction[2 * HECRAS4p1.nRiverReaches];
      HECRAS4p1.nJunctions = 0;
      for (iBranch = 0; iBranch < HECRAS4p1.nRiverReaches; iBranch++)
      {
        // At the upstream end, a junction that already lists this reach downstream is reused; the
        // false argument is paired with downstream lookups in this method. Otherwise a pending
        // junction is started with this reach downstream of it, named J plus a three-digit count,
        // such as J007.
        if (brB[iBranch].OkConnUp)
        {
          int iJunction = HECRAS4p10_Junction.FindJunctionWithRiversReachesIndex(HECRAS4p1.Junctions, HECRAS4p1.nJunctions, iBranch, false);
          bool okAddJunction = (iJunction == -1);
          if (okAddJunction)
          {
            iJunction = HECRAS4p1.nJunctions;
            HECRAS4p1.Junctions[iJunction] = new HECRAS4p10_Junction();
            HECRAS4p1.Junctions[iJunction].Name = "J" + HECRAS4p1.nJunctions.ToString("000");
            HECRAS4p1.Junctions[iJunction].Desc = HECRAS4p1.Junctions[iJunction].Name + ", 0 , 0 ,-1 ,0";
            HECRAS4p1.Junctions[iJunction].AddDnRiverReaches(HECRAS4p1.RiverReaches[iBranch].Names, iBranch);
          }

          // iJunction1 records a different existing junction that already holds the connected reach.
          // The new junction is then merged into it instead of being counted.
          iJunction1 = -1;
          for (int iReach1 = 0; iReach1 < HECRAS4p1.nRiverReaches; iReach1++)
          {
            // Other reaches carrying the connected branch's name are matched by chainage. A match
            // with a reach's downstream end means it flows into the junction, so it is added
            // upstream. A match with its upstream end means it is a later piece of that branch, so
            // it is added downstream. For example, a tributary joining Main at 2000, where Main
            // splits at 2000, gets one Main reach upstream and one downstream.
            if (iReach1 != iBranch && brB[iBranch].BranchNameConnUp.Equals(brB[iReach1].Name))
            {
              if (Math0D.IsEqualTol(brB[iBranch].BranchChainConnUp, brB[iReach1].ChainDn, _chainTol))
              {
                if (HECRAS4p1.Junctions[iJunction].FindUpRiverReaches(iReach1) == -1)
                  HECRAS4p1.Junctions[iJunction].AddUpRiverReaches(HECRAS4p1.RiverReaches[iReach1].Names, iReach1);
                if (okAddJunction)
                {
                  // The search over committed junctions stops at the first match by pushing iJ
                  // past the end.
                  for (int iJ = 0; iJ < HECRAS4p1.nJunctions; iJ++)
                  {
                    if (iJ != iJunction && HECRAS4p1.Junctions[iJ].FindUpRiverReaches(iReach1) > -1)
                    {
                      iJunction1 = iJ;
                      iJ = HECRAS4p1.nJunctions;
                      okAddJunction = false;
                    }
                  }
                }
              }
              else if (Math0D.IsEqualTol(brB[iBranch].BranchChainConnUp, brB[iReach1].ChainUp, _chainTol))
              {
                if (HECRAS4p1.Junctions[iJunction].FindDnRiverReaches(iReach1) == -1)
                  HECRAS4p1.Junctions[iJunction].AddDnRiverReaches(HECRAS4p1.RiverReaches[iReach1].Names, iReach1);
                if (okAddJunction)
                {
                  for (int iJ = 0; iJ < HECRAS4p1.nJunctions; iJ++)
                  {
                    if (iJ != iJunction && HECRAS4p1.Junctions[iJ].FindDnRiverReaches(iReach1) > -1)
                    {
                      iJunction1 = iJ;
                      iJ = HECRAS4p1.nJunctions;
                      okAddJunction = false;
                    }
                  }
                }
              }
            }
          }

          // Three outcomes follow. A pending junction is committed by counting it. A pending
          // junction that found a twin is merged into it, and its slot is left for reuse. A reused
          // existing junction was already edited in place and needs nothing more.
          if (okAddJunction)
            HECRAS4p1.nJunctions++;
          else if (iJunction1 > -1)
            HECRAS4p1.Junctions[iJunction1].MergeRiverReaches(HECRAS4p1.Junctions[iJunction]);
        }

        // The downstream end mirrors the upstream case with the roles swapped: this reach flows
        // into the junction, the search uses true, and connected reaches are matched against the
        // downstream connection chainage.
        if (brB[iBranch].OkConnDn)
        {
          int iJunction = HECRAS4p10_Junction.FindJunctionWithRiversReachesIndex(HECRAS4p1.Junctions, HECRAS4p1.nJunctions, iBranch, true);
          bool okAddJunction = (iJunction == -1);
          if (okAddJunction)
          {
            iJunction = HECRAS4p1.nJunctions;
            HECRAS4p1.Junctions[iJunction] = new HECRAS4p10_Junction();
            HECRAS4p1.Junctions[iJunction].Name = "J" + HECRAS4p1.nJunctions.ToString("000");
            HECRAS4p1.Junctions[iJunction].Desc = HECRAS4p1.Junctions[iJunction].Name + ", 0 , 0 ,-1 ,0";
            HECRAS4p1.Junctions[iJunction].AddUpRiverReaches(HECRAS4p1.RiverReaches[iBranch].Names, iBranch);
          }

          iJunction1 = -1;
          for (int iReach1 = 0; iReach1 < HECRAS4p1.nRiverReaches; iReach1++)
          {
            if (iReach1 != iBranch && brB[iBranch].BranchNameConnDn.Equals(brB[iReach1].Name))
            {
              if (Math0D.IsEqualTol(brB[iBranch].BranchChainConnDn, brB[iReach1].ChainDn, _chainTol))
              {
                if (HECRAS4p1.Junctions[iJunction].FindUpRiverReaches(iReach1) == -1)
                  HECRAS4p1.Junctions[iJunction].AddUpRiverReaches(HECRAS4p1.RiverReaches[iReach1].Names, iReach1);
                if (okAddJunction)
                {
                  for (int iJ = 0; iJ < HECRAS4p1.nJunctions; iJ++)
                  {
                    if (iJ != iJunction && HECRAS4p1.Junctions[iJ].FindUpRiverReaches(iReach1) > -1)
                    {
                      iJunction1 = iJ;
                      iJ = HECRAS4p1.nJunctions;
                      okAddJunction = false;
                    }
                  }
                }
              }
              else if (Math0D.IsEqualTol(brB[iBranch].BranchChainConnDn, brB[iReach1].ChainUp, _chainTol))
              {
                if (HECRAS4p1.Junctions[iJunction].FindDnRiverReaches(iReach1) == -1)
                  HECRAS4p1.Junctions[iJunction].AddDnRiverReaches(HECRAS4p1.RiverReaches[iReach1].Names, iReach1);
                if (okAddJunction)
                {
                  for (int iJ = 0; iJ < HECRAS4p1.nJunctions; iJ++)
                  {
                    if (iJ != iJunction && HECRAS4p1.Junctions[iJ].FindDnRiverReaches(iReach1) > -1)
                    {
                      iJunction1 = iJ;
                      iJ = HECRAS4p1.nJunctions;
                      okAddJunction = false;
                    }
                  }
                }
              }
            }
          }

          if (okAddJunction)
            HECRAS4p1.nJunctions++;
          else if (iJunction1 > -1)
            HECRAS4p1.Junctions[iJunction1].MergeRiverReaches(HECRAS4p1.Junctions[iJunction]);
        }
      }//iBranch;
      _logfile.WriteLine(" Number of junctions= " + HECRAS4p1.nJunctions.ToString());

      //Define Junction XY
      bool okWarning1 = false;
      // Places each junction at a point computed from the last vertex of every upstream reach and
      // the first vertex of every downstream reach, then scales it and rounds it to three
      // decimals. LengthAcross is resized to one slot per connected reach. Upstream reaches come
      // first, and downstream reaches follow at nUpRiverReaches plus their position. In this loop
      // iBranch indexes junctions.
      for (iBranch = 0; iBranch < HECRAS4p1.nJunctions; iBranch++)
      {
        // Fixed buffer: it holds at most 20 connected reach ends per junction.
        PointL[] points = new PointL[20];
        int nP = 0;
        for (int i = 0; i < HECRAS4p1.Junctions[iBranch].nUpRiverReaches; i++)
        {
          int index = HECRAS4p1.Junctions[iBranch].UpRiverReachesIndex[i];
          int j = brB[index].nP - 1;
          points[nP] = new PointL(brB[index].Px[j], brB[index].Py[j]);
          nP++;
        }
        for (int i = 0; i < HECRAS4p1.Junctions[iBranch].nDnRiverReaches; i++)
        {
          int index = HECRAS4p1.Junctions[iBranch].DnRiverReachesIndex[i];
          points[nP] = new PointL(brB[index].Px[0], brB[index].Py[0]);
          nP++;
        }

        int iCentroid, jCentroid;
        PointL pint = PointL1D.CentroidClosestPoints(points, nP, out iCentroid, out jCentroid);
        HECRAS4p1.Junctions[iBranch].XY = new double[] { Math.Round(pint.X * _fElev, 3), Math.Round(pint.Y * _fElev, 3) };

        HECRAS4p1.Junctions[iBranch].LengthAcross = Math1D.ReDim(HECRAS4p1.Junctions[iBranch].LengthAcross, HECRAS4p1.Junctions[iBranch].nUpRiverReaches + HECRAS4p1.Junctions[iBranch].nDnRiverReaches);

        // When neither side has exactly one reach, for example two upstream and two downstream,
        // the junction is logged. okWarning1 then makes all later lengths use MIKE11 chainages
        // instead of lengths measured along the drawn reach lines.
        if (HECRAS4p1.Junctions[iBranch].nUpRiverReaches != 1 && HECRAS4p1.Junctions[iBranch].nDnRiverReaches != 1)
        {
          _logfile.WriteLine(" Warning: At new HEC-RAS Junction " + HECRAS4p1.Junctions[iBranch].Name +
                            ", there are " + HECRAS4p1.Junctions[iBranch].nUpRiverReaches + " and " + HECRAS4p1.Junctions[iBranch].nDnRiverReaches + " reaches upstream and downstream, respectively" +
                            " => manual adjustments may be necessary");
          okWarning = true;
          okWarning1 = true;
        }
      }
      toolStripProgressBar1.Value += 1;

      #endregion HEC_RAS
      #region Xsections
      // Room for every raw section plus the two bounding sections each bridge may insert.
      HECRAS4p1.Xsections = new HECRAS4p10_Xsection[_XNS_Raw.XSa.Length + 2 * _NWKF.bA.Length];
      if (checkBox_XNS11.Checked)
      {
        toolStripStatusLabel1.Text = "Converting MIKE11 X-sections ...";
        System.Windows.Forms.Application.DoEvents();
        _logfile.WriteLine(toolStripStatusLabel1.Text);
        if (checkBox_DisplayXs.Checked)
          _logfile.WriteLine("MIKE11 Branch, TopoID, M11 Chainage(m) -> HEC-RAS River, Reach, River Stage");
        for (n = 0; n < _XNS_Raw.XSa.Length; n++)
        {
          // A raw section is kept only if FindBranchNameIndex finds a reach for it within
          // _chainTol and its TopoId matches that reach's, ignoring case. Skipped sections show up
          // in the count logged below.
          iBranch = MIKE11_Branch.FindBranchNameIndex(brB, _XNS_Raw.XSa[n], _chainTol);
          if (iBranch < 0)
            continue;
          if (!_XNS_Raw.XSa[n].TopoId.Equals(brB[iBranch].TopoId, System.StringComparison.OrdinalIgnoreCase))
            continue;

          // Sections are appended in raw-file order. The later duplication, length and removal
          // steps compare each section only with its array neighbours, so they treat that order as
          // the order along each reach.
          iXsection = HECRAS4p1.nXsections;
          HECRAS4p1.nXsections++;
          HECRAS4p1.Xsections[iXsection] = new HECRAS4p10_Xsection(HECRAS4p1.RiverReaches[iBranch].Names, iBranch, -1);
          HECRAS4p1.Xsections[iXsection].ImportFromMIKE11(_XNS_Raw.XSa[n], _fElev, checkBox_Markers13.Checked);
          HECRAS4p1.Xsections[iXsection].Desc = _XNS_Raw.XSa[n].XsId;
          HECRAS4p1.Xsections[iXsection].nXS_GIS_CutLine = 0;

          // The river station is offset minus chainage, scaled to output units, so stations fall
          // as chainage grows. For example, offset 5000 m and chainage 1200 m give 3.8 km, written
          // as 3.800 with three decimals. In US units the same section is 3800 × 3.28084 / 5280 ≈
          // 2.361 miles.
          df = sOffsetPnt[iBranch] - _XNS_Raw.XSa[n].Chainage;
          HECRAS4p1.Xsections[iXsection].fStation = (float)df * _fElev * _fSta;
          HECRAS4p1.Xsections[iXsection].sStation = HECRAS4p1.Xsections[iXsection].fStation.ToString(_sFormatSta);
          if (checkBox_DisplayXs.Checked)
            _logfile.WriteLine(" " + _XNS_Raw.XSa[n].BranchName + ", " + _XNS_Raw.XSa[n].TopoId + ", " + _XNS_Raw.XSa[n].Chainage.ToString("0.###") +
            " -> " + HECRAS4p1.Xsections[iXsection].RiverReachNames[0] + ", " + HECRAS4p1.Xsections[iXsection].RiverReachNames[1] + ", " + HECRAS4p1.Xsections[iXsection].sStation);

          // Position used for lengths. With okWarning1 set, it is the MIKE11 chainage the import
          // stored on the section; otherwise it is the reach's start chainage plus the length
          // along its drawn line up to that chainage.
          HECRAS4p1.Xsections[iXsection].ChainageFromGIS_CutLine = (okWarning1) ? HECRAS4p1.Xsections[iXsection].Chainage : brB[iBranch].ChainUp + brB[iBranch].GetPerimeterFromChainage(HECRAS4p1.Xsections[iXsection].Chainage);
        }
        _logfile.WriteLine(" Number of x-sections included= " + HECRAS4p1.nXsections + " out of " + _XNS_Raw.XSa.Length + " in the MIKE11 file.");
        if (HECRAS4p1.nXsections < _XNS_Raw.XSa.Length)
          _logfile.WriteLine("  Please remember that the x-section raw data file must have been exported with MIKEZERO working in SI/default units.");

        //Duplicate cross Sections at connections
        int nDup = 0;
        HECRAS4p10_Xsection[] XS = new HECRAS4p10_Xsection[2 * HECRAS4p1.Xsections.Length];
        int iBranchLast = -1;
        for (n = 0, iXsection = 0; iXsection < HECRAS4p1.nXsections; iXsection++)
        {
          iBranch = HECRAS4p1.Xsections[iXsection].kRiverReaches;
          if (iXsection > 0 && iBranchLast + 1 == iBranch && brB[iBranch].Name.Equals(brB[iBranchLast].Name) &&
              Math0D.IsEqualTol(HECRAS4p1.Xsections[iXsection - 1].Chainage, brB[iBranchLast].ChainDn, _chainTol) &&
              HECRAS4p1.Xsections[iXsection].Chainage > brB[iBranch].ChainUp + _chainTol)
          {
            XS[n] = HECRAS4p1.Xsections[iXsection - 1].Copy();
            XS[n].kRiverReaches = HECRAS4p1.Xsections[iXsection].kRiverReaches;
            XS[n].RiverReachNames = Math1D.Copy(HECRAS4p1.Xsections[iXsection].RiverReachNames);
            XS[n].Chainage = brB[iBranch].ChainUp;
            XS[n].ChainageFromGIS_CutLine = brB[iBranch].ChainUp;
            df = sOffsetPnt[iBranch] - XS[n].Chainage;
            XS[n].fStation = (float)df * _fElev * _fSta;
            XS[n].sStation = XS[n].fStation.ToString(_sFormatSta);
            n++;
            nDup++;
          }
          // The original section object moves across; only the inserted duplicates are copies.
          XS[n] = HECRAS4p1.Xsections[iXsection];
          n++;
          iBranchLast = iBranch;
        }
        HECRAS4p1.Xsections = XS;
        HECRAS4p1.nXsections = n;
        if (nDup > 0)
          _logfile.WriteLine(" Number of x-sections duplicated at connections= " + nDup);

        //Evaluate DnLengths
        for (iXsection = 0; iXsection < HECRAS4p1.nXsections; iXsection++)
        {
          bool okUp = (iXsection == 0 || HECRAS4p1.Xsections[iXsection].kRiverReaches != HECRAS4p1.Xsections[iXsection - 1].kRiverReaches);
          bool okDn = (iXsection == HECRAS4p1.nXsections - 1 || HECRAS4p1.Xsections[iXsection].kRiverReaches != HECRAS4p1.Xsections[iXsection + 1].kRiverReaches);
          iBranch = HECRAS4p1.Xsections[iXsection].kRiverReaches;
          // The first section's distance from the reach start goes into the junction slot for this
          // reach, after the junction's upstream entries. It is also added to the previous
          // section's length when that section is on the same river; that length was set when the
          // previous section was handled. For example, 150 m left on R1 plus 200 m into R2 gives
          // the previous section 350 m.
          if (okUp)
          {
            df = ((okWarning1) ? HECRAS4p1.Xsections[iXsection].Chainage : HECRAS4p1.Xsections[iXsection].ChainageFromGIS_CutLine) - brB[iBranch].ChainUp;
            float fDist = (float)Math.Round(df * _fElev, 3);
            int iJunction = HECRAS4p10_Junction.FindJunctionWithRiversReachesIndex(HECRAS4p1.Junctions, HECRAS4p1.nJunctions, iBranch, false);
            if (iJunction > -1)
            {
              int i0 = HECRAS4p1.Junctions[iJunction].FindDnRiverReaches(iBranch);
              int i = HECRAS4p1.Junctions[iJunction].nUpRiverReaches + i0;
              // A positive stored length is added to; any other value is overwritten.
              if (HECRAS4p1.Junctions[iJunction].LengthAcross[i] > 0)
                HECRAS4p1.Junctions[iJunction].LengthAcross[i] += fDist;
              else
                HECRAS4p1.Junctions[iJunction].LengthAcross[i] = fDist;
            }
            if (iXsection > 0 && HECRAS4p1.Xsections[iXsection].RiverReachNames[0].Equals(HECRAS4p1.Xsections[iXsection - 1].RiverReachNames[0]))
            {
              fDist += HECRAS4p1.Xsections[iXsection - 1].DnLengths[0];
              HECRAS4p1.Xsections[iXsection - 1].DnLengths = new float[] { fDist, fDist, fDist };
            }
          }
          // The last section's distance to the reach end goes to the junction this reach flows
          // into. It also becomes the section's own downstream length, added to any positive
          // length the section already holds.
          if (okDn)
          {
            df = ((okWarning1) ? brB[iBranch].ChainDn - HECRAS4p1.Xsections[iXsection].Chainage : brB[iBranch].ChainUp + brB[iBranch].perimeter - HECRAS4p1.Xsections[iXsection].ChainageFromGIS_CutLine);
            float fDist = (float)Math.Round(df * _fElev, 3);
            int iJunction = HECRAS4p10_Junction.FindJunctionWithRiversReachesIndex(HECRAS4p1.Junctions, HECRAS4p1.nJunctions, iBranch, true);
            if (iJunction > -1)
            {
              int i = HECRAS4p1.Junctions[iJunction].FindUpRiverReaches(iBranch);
              if (HECRAS4p1.Junctions[iJunction].LengthAcross[i] > 0)
                HECRAS4p1.Junctions[iJunction].LengthAcross[i] += fDist;
              else
                HECRAS4p1.Junctions[iJunction].LengthAcross[i] = fDist;
            }
            if (HECRAS4p1.Xsections[iXsection].DnLengths[0] > 0)
              fDist += HECRAS4p1.Xsections[iXsection].DnLengths[0];
            HECRAS4p1.Xsections[iXsection].DnLengths = new float[] { fDist, fDist, fDist };
          }
          else
          {
            // Interior sections take the distance to the next section along the drawn line, scaled
            // and rounded, and use the same value in all three entries.
            float fDist = (float)Math.Round((HECRAS4p1.Xsections[iXsection + 1].ChainageFromGIS_CutLine - HECRAS4p1.Xsections[iXsection].ChainageFromGIS_CutLine) * _fElev, 3);
            HECRAS4p1.Xsections[iXsection].DnLengths = new float[] { fDist, fDist, fDist };
          }
        }//iXsection

        //Redefine LengthAcross
        for (iBranch = 0; iBranch < HECRAS4p1.nJunctions; iBranch++)
        {
          float[] fA = new float[HECRAS4p1.Junctions[iBranch].nUpRiverReaches + HECRAS4p1.Junctions[iBranch].nDnRiverReaches - 1];
          if (HECRAS4p1.Junctions[iBranch].nDnRiverReaches == 1)
          {
            for (int i = 0; i < HECRAS4p1.Junctions[iBranch].nUpRiverReaches; i++)
            {
              fA[i] = HECRAS4p1.Junctions[iBranch].LengthAcross[i];
              if (HECRAS4p1.Junctions[iBranch].DnRiverReaches[0][0].Equals(HECRAS4p1.Junctions[iBranch].UpRiverReaches[i][0]))
                fA[i] += HECRAS4p1.Junctions[iBranch].LengthAcross[HECRAS4p1.Junctions[iBranch].nUpRiverReaches];
            }
          }
          else if (HECRAS4p1.Junctions[iBranch].nUpRiverReaches == 1)
          {
            for (int i = 0; i < HECRAS4p1.Junctions[iBranch].nUpRiverReaches + HECRAS4p1.Junctions[iBranch].nDnRiverReaches - 1; i++)
            {
              fA[i] = HECRAS4p1.Junctions[iBranch].LengthAcross[i + 1];
              if (HECRAS4p1.Junctions[iBranch].UpRiverReaches[0][0].Equals(HECRAS4p1.Junctions[iBranch].DnRiverReaches[i][0]))
                fA[i] += HECRAS4p1.Junctions[iBranch].LengthAcross[0];
            }
          }
          HECRAS4p1.Junctions[iBranch].LengthAcross = fA;
        }
      }
      #endregion
      #region Bridges
      // The array matches the MIKE11 bridge count; nBridges counts only the bridges placed on a
      // reach.
      toolStripProgressBar1.Value += 1;
      HECRAS4p1.Bridges = new HECRAS4p10_Bridge[_NWKF.bA.Length];
      if (_NWKF.bA.Length > 0)
      {
        toolStripStatusLabel1.Text = "Converting MIKE11 bridges ...";
        System.Windows.Forms.Application.DoEvents();
        _logfile.WriteLine(toolStripStatusLabel1.Text);
        bool okAddXS = false;
        for (iXsection = 0; iXsection < _NWKF.bA.Length; iXsection++)
        {
          string msg = "MIKE11 bridge at branch= " + _NWKF.bA[iXsection].branchName + ", Chainage= " + _NWKF.bA[iXsection].chainage.ToString("0.###") + "m";
          // A structure whose branch and chainage match no reach is logged and skipped; culverts,
          // weirs, control structures and pumps do the same.
          iBranch = MIKE11_Branch.FindBranchNameIndex(brB, _NWKF.bA[iXsection].branchName, _NWKF.bA[iXsection].chainage, _chainTol);
          if (iBranch < 0)
          {
            _logfile.WriteLine(" Warning: In " + msg + ", branch not found in nwk11 file => excluded.");
            okWarning = true;
            continue;
          }

          int iBridge = HECRAS4p1.nBridges;
          HECRAS4p1.nBridges++;
          HECRAS4p1.Bridges[iBridge] = new HECRAS4p10_Bridge(HECRAS4p1.RiverReaches[iBranch].Names, iBranch, -1);
          df = sOffsetPnt[iBranch] - _NWKF.bA[iXsection].chainage;
          HECRAS4p1.Bridges[iBridge].fStation = (float)df * _fElev * _fSta;
          HECRAS4p1.Bridges[iBridge].sStation = HECRAS4p1.Bridges[iBridge].fStation.ToString(_sFormatSta);

          HECRAS4p1.Bridges[iBridge].Desc = _NWKF.bA[iXsection].label.Trim();
          HECRAS4p1.Bridges[iBridge].Chainage = _NWKF.bA[iXsection].chainage;
          HECRAS4p1.Bridges[iBridge].ChainageFromGIS_CutLine = (okWarning1) ? HECRAS4p1.Bridges[iBridge].Chainage : brB[iBranch].ChainUp + brB[iBranch].GetPerimeterFromChainage(HECRAS4p1.Bridges[iBridge].Chainage);
          if (checkBox_XNS11.Checked)
          {
            // Neighbouring section indices are looked up only when sections are included; a
            // negative index means no section on that side.
            HECRAS4p1.Bridges[iBridge].kXsectionUp = HECRAS4p10_Xsection.GetIndexUpM11chain(HECRAS4p1.RiverReaches[iBranch].Names[0], HECRAS4p1.Bridges[iBridge].Chainage, HECRAS4p1.Xsections, HECRAS4p1.nXsections);
            HECRAS4p1.Bridges[iBridge].kXsectionDn = HECRAS4p10_Xsection.GetIndexDnM11chain(HECRAS4p1.RiverReaches[iBranch].Names[0], HECRAS4p1.Bridges[iBridge].Chainage, HECRAS4p1.Xsections, HECRAS4p1.nXsections);
          }

          // laBr is the distance from the upstream section, or from the reach start if there is
          // none. laBrDn is the distance to the downstream section, or to the reach end.
          float laBr = (float)Math.Round((HECRAS4p1.Bridges[iBridge].ChainageFromGIS_CutLine - brB[iBranch].ChainUp) * _fElev, 3);
          if (HECRAS4p1.Bridges[iBridge].kXsectionUp >= 0)
          {
            laBr = (float)Math.Round((HECRAS4p1.Bridges[iBridge].ChainageFromGIS_CutLine - HECRAS4p1.Xsections[HECRAS4p1.Bridges[iBridge].kXsectionUp].ChainageFromGIS_CutLine) * _fElev, 3);
          }
          float laBrDn = (float)Math.Round((brB[iBranch].ChainUp + brB[iBranch].perimeter - HECRAS4p1.Bridges[iBridge].ChainageFromGIS_CutLine) * _fElev, 3);
          if (HECRAS4p1.Bridges[iBridge].kXsectionDn >= 0)
          {
            laBrDn = (float)Math.Round((HECRAS4p1.Xsections[HECRAS4p1.Bridges[iBridge].kXsectionDn].ChainageFromGIS_CutLine - HECRAS4p1.Bridges[iBridge].ChainageFromGIS_CutLine) * _fElev, 3);
          }

          HECRAS4p10_Xsection xsUp = new HECRAS4p10_Xsection(HECRAS4p1.RiverReaches[iBranch].Names, iBranch, -1);
          xsUp.Desc = "Upstream of " + HECRAS4p1.Bridges[iBridge].Desc;
          // Two bounding sections are placed half the overflow length either side of the bridge,
          // each with its own station. For example, a bridge at 1500 m with an overflow length of
          // 20 m gives sections at 1490 and 1510.
          xsUp.Chainage = HECRAS4p1.Bridges[iBridge].Chainage - _NWKF.bA[iXsection].overflowLength / 2;
          xsUp.ChainageFromGIS_CutLine = HECRAS4p1.Bridges[iBridge].ChainageFromGIS_CutLine - _NWKF.bA[iXsection].overflowLength / 2;
          df = sOffsetPnt[iBranch] - xsUp.Chainage;
          xsUp.fStation = (float)df * _fElev * _fSta;
          xsUp.sStation = xsUp.fStation.ToString(_sFormatSta);

          HECRAS4p10_Xsection xsDn = new HECRAS4p10_Xsection(HECRAS4p1.RiverReaches[iBranch].Names, iBranch, -1);
          xsDn.Desc = "Downstream of " + HECRAS4p1.Bridges[iBridge].Desc;
          xsDn.Chainage = HECRAS4p1.Bridges[iBridge].Chainage + _NWKF.bA[iXsection].overflowLength / 2;
          xsDn.ChainageFromGIS_CutLine = HECRAS4p1.Bridges[iBridge].ChainageFromGIS_CutLine + _NWKF.bA[iXsection].overflowLength / 2;
          df = sOffsetPnt[iBranch] - xsDn.Chainage;
          xsDn.fStation = (float)df * _fElev * _fSta;
          xsDn.sStation = xsDn.fStation.ToString(_sFormatSta);

          // The import receives both bounding sections and both distances, and returns warning
          // text that is empty when there is nothing to report.
          s = HECRAS4p1.Bridges[iBridge].ImportFromMIKE11(_NWKF.bA[iXsection], _fElev, laBr, xsUp, laBrDn, xsDn);
          if (s.Length > 0)
          {
            _logfile.WriteLine(" Warning: In " + msg + ", " + s + " => manual adjustments may be necessary");
            okWarning = true;
          }

          //insert dummy cross sections
          int iXdummy = -1;
          // The bounding sections go right after the upstream section, or just before the
          // downstream one, or at the end when sections are not included. When sections are
          // included but none lies on this reach, they are not inserted. Insertion shifts later
          // section indices, which is why every bridge's neighbours are looked up again after the
          // loop.
          if (HECRAS4p1.Bridges[iBridge].kXsectionUp >= 0)
            iXdummy = HECRAS4p1.Bridges[iBridge].kXsectionUp + 1;
          else if (HECRAS4p1.Bridges[iBridge].kXsectionDn >= 0)
            iXdummy = HECRAS4p1.Bridges[iBridge].kXsectionDn;
          else if (!checkBox_XNS11.Checked)
            iXdummy = HECRAS4p1.nXsections;

          if (iXdummy > -1)
          {
            HECRAS4p10_Xsection.InsertCrossSection(HECRAS4p1.Xsections, ref HECRAS4p1.nXsections, xsUp, iXdummy);
            iXdummy++;
            HECRAS4p10_Xsection.InsertCrossSection(HECRAS4p1.Xsections, ref HECRAS4p1.nXsections, xsDn, iXdummy);
            okAddXS = true;
          }
        }//iXsection

        if (okAddXS)
        {
          _logfile.WriteLine(" Warning: Two cross sections were added for each bridge with the MIKE11 bridge profiles" + " => manual adjustments may be necessary");
          okWarning = true;
        }

        //RedefineIndexofXsections
        for (iXsection = 0; iXsection < HECRAS4p1.nBridges; iXsection++)
        {
          iBranch = HECRAS4p1.Bridges[iXsection].kRiverReaches;
          if (iBranch >= 0)
          {
            HECRAS4p1.Bridges[iXsection].kXsectionUp = HECRAS4p10_Xsection.GetIndexUpM11chain(HECRAS4p1.RiverReaches[iBranch].Names[0], HECRAS4p1.Bridges[iXsection].Chainage, HECRAS4p1.Xsections, HECRAS4p1.nXsections);
            HECRAS4p1.Bridges[iXsection].kXsectionDn = HECRAS4p10_Xsection.GetIndexDnM11chain(HECRAS4p1.RiverReaches[iBranch].Names[0], HECRAS4p1.Bridges[iXsection].Chainage, HECRAS4p1.Xsections, HECRAS4p1.nXsections);
          }
        }
      }
      #endregion
      #region Culverts
      toolStripProgressBar1.Value += 1;
      // Culverts at the same river and chainage, within _chainTol, are combined into one HEC-RAS
      // culvert. The first creates it; later ones append their label after ' + ', are imported
      // into the same object, and the merge is logged.
      HECRAS4p1.Culverts = new HECRAS4p10_Culvert[_NWKF.cA.Length];
      if (_NWKF.cA.Length > 0)
      {
        toolStripStatusLabel1.Text = "Converting MIKE11 culverts ...";
        System.Windows.Forms.Application.DoEvents();
        _logfile.WriteLine(toolStripStatusLabel1.Text);
        int iCulvert;
        for (iXsection = 0; iXsection < _NWKF.cA.Length; iXsection++)
        {
          string msg = "MIKE11 culvert at branch= " + _NWKF.cA[iXsection].branchName + ", Chainage= " + _NWKF.cA[iXsection].chainage.ToString("0.###") + "m";
          iBranch = MIKE11_Branch.FindBranchNameIndex(brB, _NWKF.cA[iXsection].branchName, _NWKF.cA[iXsection].chainage, _chainTol);
          if (iBranch < 0)
          {
            _logfile.WriteLine(" Warning: In " + msg + ", branch not found in nwk11 file => excluded.");
            okWarning = true;
            continue;
          }

          iCulvert = HECRAS4p10_Culvert.GetIndexUpM11chain(HECRAS4p1.RiverReaches[iBranch].Names[0], _NWKF.cA[iXsection].chainage, _chainTol, HECRAS4p1.Culverts, HECRAS4p1.nCulverts);
          if (iCulvert == -1)
          {
            iCulvert = HECRAS4p1.nCulverts;
            HECRAS4p1.nCulverts++;
            HECRAS4p1.Culverts[iCulvert] = new HECRAS4p10_Culvert(HECRAS4p1.RiverReaches[iBranch].Names, iBranch, -1);
            df = sOffsetPnt[iBranch] - _NWKF.cA[iXsection].chainage;
            HECRAS4p1.Culverts[iCulvert].fStation = (float)df * _fElev * _fSta;
            HECRAS4p1.Culverts[iCulvert].sStation = HECRAS4p1.Culverts[iCulvert].fStation.ToString(_sFormatSta);

            HECRAS4p1.Culverts[iCulvert].Desc = _NWKF.cA[iXsection].label.Trim();
            HECRAS4p1.Culverts[iCulvert].Chainage = _NWKF.cA[iXsection].chainage;
            HECRAS4p1.Culverts[iCulvert].ChainageFromGIS_CutLine = (okWarning1) ? HECRAS4p1.Culverts[iCulvert].Chainage : brB[iBranch].ChainUp + brB[iBranch].GetPerimeterFromChainage(HECRAS4p1.Culverts[iCulvert].Chainage);
            if (checkBox_XNS11.Checked)
            {
              HECRAS4p1.Culverts[iCulvert].kXsectionUp = HECRAS4p10_Xsection.GetIndexUpM11chain(HECRAS4p1.RiverReaches[iBranch].Names[0], HECRAS4p1.Culverts[iCulvert].Chainage, HECRAS4p1.Xsections, HECRAS4p1.nXsections);
              HECRAS4p1.Culverts[iCulvert].kXsectionDn = HECRAS4p10_Xsection.GetIndexDnM11chain(HECRAS4p1.RiverReaches[iBranch].Names[0], HECRAS4p1.Culverts[iCulvert].Chainage, HECRAS4p1.Xsections, HECRAS4p1.nXsections);
            }
          }
          else
          {
            _logfile.WriteLine(" Warning: Additional " + msg + " was added to existing culvert Structure at " + HECRAS4p1.Culverts[iCulvert].RiverReachNames[0] + "," + HECRAS4p1.Culverts[iCulvert].RiverReachNames[1] + "," + HECRAS4p1.Culverts[iCulvert].sStation + " => manual adjustment of centerline stations may be necessary");
            okWarning = true;
            if (HECRAS4p1.Culverts[iCulvert].Desc.Length > 0 && _NWKF.cA[iXsection].label.Length > 0)
              HECRAS4p1.Culverts[iCulvert].Desc += " + ";
            HECRAS4p1.Culverts[iCulvert].Desc += _NWKF.cA[iXsection].label.Trim();
          }

          // The distance from the upstream section, or from the reach start, and the bottom stations
          // of the neighbouring sections are passed to the import. A missing neighbour gives a
          // station of 0.
          float laCulv = (float)Math.Round((HECRAS4p1.Culverts[iCulvert].ChainageFromGIS_CutLine - brB[iBranch].ChainUp) * _fElev, 3);
          float staBottomUp = 0;
          if (HECRAS4p1.Culverts[iCulvert].kXsectionUp >= 0)
          {
            laCulv = (float)Math.Round((HECRAS4p1.Culverts[iCulvert].ChainageFromGIS_CutLine - HECRAS4p1.Xsections[HECRAS4p1.Culverts[iCulvert].kXsectionUp].ChainageFromGIS_CutLine) * _fElev, 3);
            staBottomUp = HECRAS4p1.Xsections[HECRAS4p1.Culverts[iCulvert].kXsectionUp].StaBottom;
          }
          float staBottomDn = 0;
          if (HECRAS4p1.Culverts[iCulvert].kXsectionDn >= 0)
            staBottomDn = HECRAS4p1.Xsections[HECRAS4p1.Culverts[iCulvert].kXsectionDn].StaBottom;

          // Each MIKE11 culvert is imported into its HEC-RAS culvert, so a combined culvert
          // receives all of them.
          s = HECRAS4p1.Culverts[iCulvert].ImportFromMIKE11(_NWKF.cA[iXsection], _fElev, staBottomUp, staBottomDn, laCulv);
          if (s.Length > 0)
          {
            _logfile.WriteLine(" Warning: In " + msg + ", " + s + " => manual adjustments may be necessary");
            okWarning = true;
          }
        }

        //define barrell
        for (iXsection = 0; iXsection < HECRAS4p1.nCulverts; iXsection++)
        {
          // Centerlines are recomputed only when a culvert ends up holding more than one culvert
          // or barrel in total.
          if ((HECRAS4p1.Culverts[iXsection].nCulverts + HECRAS4p1.Culverts[iXsection].nMultBaCulv) > 1)
          {
            HECRAS4p1.Culverts[iXsection].RedefineCenterlines();
          }
        }

        // Logged once whenever any culvert exists.
        _logfile.WriteLine(" Warning: In each culvert, bridge low  and high chord are set arbitrarily" + " => manual adjustments may be necessary");
        okWarning = true;
      }
      #endregion
      #region Structures
      toolStripProgressBar1.Value += 1;
      // Room for every weir, every control structure, and one dummy weir per pump.
      HECRAS4p1.InStructs = new HECRAS4p10_InStruct[_NWKF.wA.Length + _NWKF.csA.Length + _NWKF.pA.Length];
      if (_NWKF.wA.Length > 0)
      {
        toolStripStatusLabel1.Text = "Converting MIKE11 weirs ...";
        System.Windows.Forms.Application.DoEvents();
        _logfile.WriteLine("Converting MIKE11 weirs to HEC-RAS Inline structures ...");
        int iWeir;
        for (iXsection = 0; iXsection < _NWKF.wA.Length; iXsection++)
        {
          string msg = "MIKE11 weir at branch= " + _NWKF.wA[iXsection].branchName + ", Chainage= " + _NWKF.wA[iXsection].chainage.ToString("0.###") + "m";
          iBranch = MIKE11_Branch.FindBranchNameIndex(brB, _NWKF.wA[iXsection].branchName, _NWKF.wA[iXsection].chainage, _chainTol);
          if (iBranch < 0)
          {
            _logfile.WriteLine(" Warning: In " + msg + ", branch not found in nwk11 file => excluded.");
            okWarning = true;
            continue;
          }

          //check Inline
          int iLastW = HECRAS4p10_InStruct.GetIndexUpM11chain(HECRAS4p1.RiverReaches[iBranch].Names[0], _NWKF.wA[iXsection].chainage, _chainTol, HECRAS4p1.InStructs, HECRAS4p1.nInStructs);

          // Unlike culverts, each weir gets its own inline structure. If a structure already
          // exists at the same place, the new station is that structure's station minus one unit
          // in the last shown decimal, which is downstream because stations fall with chainage.
          // For example, with three decimals 3.800 becomes 3.799.
          iWeir = HECRAS4p1.nInStructs;
          HECRAS4p1.nInStructs++;
          HECRAS4p1.InStructs[iWeir] = new HECRAS4p10_InStruct(HECRAS4p1.RiverReaches[iBranch].Names, iBranch, -1);
          df = sOffsetPnt[iBranch] - _NWKF.wA[iXsection].chainage;
          HECRAS4p1.InStructs[iWeir].fStation = (float)df * _fElev * _fSta;
          if (iLastW != -1)
            HECRAS4p1.InStructs[iWeir].fStation = HECRAS4p1.InStructs[iLastW].fStation - (float)Math.Pow(10, -(int)numericUpDown_RiverStaDec.Value);
          HECRAS4p1.InStructs[iWeir].sStation = HECRAS4p1.InStructs[iWeir].fStation.ToString(_sFormatSta);
          if (iLastW != -1)
          {
            _logfile.WriteLine(" Warning: Additional " + msg + "  was found and slightly moved downstream at " + HECRAS4p1.InStructs[iWeir].RiverReachNames[0] + "," + HECRAS4p1.InStructs[iWeir].RiverReachNames[1] + "," + HECRAS4p1.InStructs[iWeir].sStation + " => manual adjustments may be necessary");
            okWarning = true;
          }

          HECRAS4p1.InStructs[iWeir].Desc = _NWKF.wA[iXsection].label.Trim();
          HECRAS4p1.InStructs[iWeir].Chainage = _NWKF.wA[iXsection].chainage;
          HECRAS4p1.InStructs[iWeir].ChainageFromGIS_CutLine = (okWarning1) ? HECRAS4p1.InStructs[iWeir].Chainage : brB[iBranch].ChainUp + brB[iBranch].GetPerimeterFromChainage(HECRAS4p1.InStructs[iWeir].Chainage);
          int iXup = -1;
          // For weirs with geometryType 1, the profile comes from the section on the same reach
          // nearest in chainage. A gap larger than _chainTol means a nearby profile was used, and
          // a gap within tolerance means a section and a weir share a place. Both cases are
          // logged. With no section on the reach, iXup stays -1 and the profile is left empty.
          if (checkBox_XNS11.Checked && _NWKF.wA[iXsection].geometryType == 1)
          {
            double fMin = double.MaxValue;
            for (int i = 0; i < HECRAS4p1.nXsections; i++)
            {
              if (HECRAS4p1.Xsections[i].kRiverReaches == HECRAS4p1.InStructs[iWeir].kRiverReaches)
              {
                double fDist = Math.Abs(HECRAS4p1.Xsections[i].Chainage - HECRAS4p1.InStructs[iWeir].Chainage);
                if (fDist < fMin)
                {
                  iXup = i;
                  fMin = fDist;
                }
              }
            }
            if (fMin > _chainTol)
            {
              if (iXup != -1)
                _logfile.WriteLine(" Warning: In " + msg + ", profile taken from x-section at chainage =" + HECRAS4p1.Xsections[iXup].Chainage.ToString() + "m");
            }
            else
            {
              _logfile.WriteLine(" Warning: MIKE11 weir geometry from 'Cross Section DB' resulted on a weir and a cross section created at the same location: " + HECRAS4p1.InStructs[iWeir].RiverReachNames[0] + "," + HECRAS4p1.InStructs[iWeir].RiverReachNames[1] + "," + HECRAS4p1.InStructs[iWeir].sStation + " => manual removal of one of them may be necessary");
            }
            okWarning = true;
          }
          // The nearest section's MIKE11 profile, or null, which leaves the import without a
          // profile.
          MIKE11_Xsection xsUp = (iXup == -1) ? null : HECRAS4p1.Xsections[iXup].Xs;
          s = HECRAS4p1.InStructs[iWeir].ImportFromMIKE11(_NWKF.wA[iXsection], xsUp, _fElev);
          if (s.Length > 0)
          {
            _logfile.WriteLine(" Warning: In " + msg + ", " + s);
            okWarning = true;
          }

          // WeirParam[0] starts as the distance from the reach start. It is replaced by the
          // distance from the upstream section when sections are included and one exists.
          float distW = (float)Math.Round((HECRAS4p1.InStructs[iWeir].ChainageFromGIS_CutLine - brB[iBranch].ChainUp) * _fElev, 3);
          HECRAS4p1.InStructs[iWeir].WeirParam[0] = distW;
          if (checkBox_XNS11.Checked)
          {
            HECRAS4p1.InStructs[iWeir].kXsectionUp = HECRAS4p10_Xsection.GetIndexUpM11chain(HECRAS4p1.RiverReaches[iBranch].Names[0], HECRAS4p1.InStructs[iWeir].Chainage, HECRAS4p1.Xsections, HECRAS4p1.nXsections);
            HECRAS4p1.InStructs[iWeir].kXsectionDn = HECRAS4p10_Xsection.GetIndexDnM11chain(HECRAS4p1.RiverReaches[iBranch].Names[0], HECRAS4p1.InStructs[iWeir].Chainage, HECRAS4p1.Xsections, HECRAS4p1.nXsections);
            if (HECRAS4p1.InStructs[iWeir].kXsectionUp >= 0)
            {
              distW = (float)Math.Round((HECRAS4p1.InStructs[iWeir].ChainageFromGIS_CutLine - HECRAS4p1.Xsections[HECRAS4p1.InStructs[iWeir].kXsectionUp].ChainageFromGIS_CutLine) * _fElev, 3);
              HECRAS4p1.InStructs[iWeir].WeirParam[0] = distW;
              // Rectangular weirs are shifted by the bottom station of the upstream section before
              // rounding.
              if (_NWKF.wA[iXsection].geometryType == 0)//rectangular
                HECRAS4p1.InStructs[iWeir].StaE = Math1D.AddOffset(HECRAS4p1.InStructs[iWeir].StaE, HECRAS4p1.Xsections[HECRAS4p1.InStructs[iWeir].kXsectionUp].StaBottom);
            }
            // Rounding to three decimals is only applied when sections are included.
            HECRAS4p1.InStructs[iWeir].StaE = Math1D.RoundD(HECRAS4p1.InStructs[iWeir].StaE, 3);
            HECRAS4p1.InStructs[iWeir].Elev = Math1D.RoundD(HECRAS4p1.InStructs[iWeir].Elev, 3);
          }
        }
      }
      toolStripProgressBar1.Value += 1;

      // A control structure at a location already used by an inline structure, including a weir
      // converted above, is merged into it: the description grows with ' + ' and the import adds
      // to the same object. Otherwise a new inline structure is created, as for weirs, but without
      // the weir-only adjustments.
      if (_NWKF.csA.Length > 0)
      {
        toolStripStatusLabel1.Text = "Converting MIKE11 control structures ...";
        System.Windows.Forms.Application.DoEvents();
        _logfile.WriteLine("Converting MIKE11 control structures to HEC-RAS Inline structures ...");
        int iStruct;
        for (iXsection = 0; iXsection < _NWKF.csA.Length; iXsection++)
        {
          string msg = "MIKE11 control structure at branch= " + _NWKF.csA[iXsection].branchName + ", Chainage= " + _NWKF.csA[iXsection].chainage.ToString("0.###") + "m";
          iBranch = MIKE11_Branch.FindBranchNameIndex(brB, _NWKF.csA[iXsection].branchName, _NWKF.csA[iXsection].chainage, _chainTol);
          if (iBranch < 0)
          {
            _logfile.WriteLine(" Warning: In " + msg + ", branch not found in nwk11 file => excluded.");
            okWarning = true;
            continue;
          }

          iStruct = HECRAS4p10_InStruct.GetIndexUpM11chain(HECRAS4p1.RiverReaches[iBranch].Names[0], _NWKF.csA[iXsection].chainage, _chainTol, HECRAS4p1.InStructs, HECRAS4p1.nInStructs);
          if (iStruct == -1)
          {
            iStruct = HECRAS4p1.nInStructs;
            HECRAS4p1.nInStructs++;
            HECRAS4p1.InStructs[iStruct] = new HECRAS4p10_InStruct(HECRAS4p1.RiverReaches[iBranch].Names, iBranch, -1);
            df = sOffsetPnt[iBranch] - _NWKF.csA[iXsection].chainage;
            HECRAS4p1.InStructs[iStruct].fStation = (float)df * _fElev * _fSta;
            HECRAS4p1.InStructs[iStruct].sStation = HECRAS4p1.InStructs[iStruct].fStation.ToString(_sFormatSta);

            HECRAS4p1.InStructs[iStruct].Desc = _NWKF.csA[iXsection].label.Trim();
            HECRAS4p1.InStructs[iStruct].Chainage = _NWKF.csA[iXsection].chainage;
            HECRAS4p1.InStructs[iStruct].ChainageFromGIS_CutLine = (okWarning1) ? HECRAS4p1.InStructs[iStruct].Chainage : brB[iBranch].ChainUp + brB[iBranch].GetPerimeterFromChainage(HECRAS4p1.InStructs[iStruct].Chainage);
            if (checkBox_XNS11.Checked)
            {
              HECRAS4p1.InStructs[iStruct].kXsectionUp = HECRAS4p10_Xsection.GetIndexUpM11chain(HECRAS4p1.RiverReaches[iBranch].Names[0], HECRAS4p1.InStructs[iStruct].Chainage, HECRAS4p1.Xsections, HECRAS4p1.nXsections);
              HECRAS4p1.InStructs[iStruct].kXsectionDn = HECRAS4p10_Xsection.GetIndexDnM11chain(HECRAS4p1.RiverReaches[iBranch].Names[0], HECRAS4p1.InStructs[iStruct].Chainage, HECRAS4p1.Xsections, HECRAS4p1.nXsections);
            }
          }
          else
          {
            if (HECRAS4p1.InStructs[iStruct].Desc.Length > 0 && _NWKF.csA[iXsection].label.Length > 0)
              HECRAS4p1.InStructs[iStruct].Desc += " + ";
            HECRAS4p1.InStructs[iStruct].Desc += _NWKF.csA[iXsection].label.Trim();
          }

          // As for culverts, the distance is taken from the upstream section when one exists,
          // otherwise from the reach start, and the bottom station is 0 when there is no upstream
          // section.
          float laStruc = (float)Math.Round((HECRAS4p1.InStructs[iStruct].ChainageFromGIS_CutLine - brB[iBranch].ChainUp) * _fElev, 3);
          HECRAS4p1.InStructs[iStruct].WeirParam[0] = laStruc;
          float staBottomUp = 0;
          if (HECRAS4p1.InStructs[iStruct].kXsectionUp >= 0)
          {
            laStruc = (float)Math.Round((HECRAS4p1.InStructs[iStruct].ChainageFromGIS_CutLine - HECRAS4p1.Xsections[HECRAS4p1.InStructs[iStruct].kXsectionUp].ChainageFromGIS_CutLine) * _fElev, 3);
            HECRAS4p1.InStructs[iStruct].WeirParam[0] = laStruc;
            staBottomUp = HECRAS4p1.Xsections[HECRAS4p1.InStructs[iStruct].kXsectionUp].StaBottom;
          }

          s = HECRAS4p1.InStructs[iStruct].ImportFromMIKE11(_NWKF.csA[iXsection], _fElev, staBottomUp);
          if (s.Length > 0)
          {
            _logfile.WriteLine(" Warning: In " + msg + ", " + s + " => Manual input in HEC-RAS is necessary");
            okWarning = true;
          }
        }

        // Logged once whenever any control structure exists.
        _logfile.WriteLine(" Warning: Control structure operations are not converted => Manual input in HEC-RAS is necessary");
        okWarning = true;

        // Centerlines are recomputed for every inline structure holding more than one gate, weirs
        // included.
        for (iXsection = 0; iXsection < HECRAS4p1.nInStructs; iXsection++)
        {
          if (HECRAS4p1.InStructs[iXsection].nGates > 1)
            HECRAS4p1.InStructs[iXsection].RedefineCenterlines();
        }
      }
      toolStripProgressBar1.Value += 1;

      // Each pump draws from and delivers to the same river and reach; its two ends differ only in
      // station.
      HECRAS4p1.Pumps = new HECRAS4p10_Pump[_NWKF.pA.Length];
      if (_NWKF.pA.Length > 0)
      {
        toolStripStatusLabel1.Text = "Converting MIKE11 pumps ...";
        System.Windows.Forms.Application.DoEvents();
        _logfile.WriteLine(toolStripStatusLabel1.Text);
        int iPump;
        for (iXsection = 0; iXsection < _NWKF.pA.Length; iXsection++)
        {
          string msg = "MIKE11 pump at branch= " + _NWKF.pA[iXsection].branchName + ", Chainage= " + _NWKF.pA[iXsection].chainage.ToString("0.###") + "m";
          iBranch = MIKE11_Branch.FindBranchNameIndex(brB, _NWKF.pA[iXsection].branchName, _NWKF.pA[iXsection].chainage, _chainTol);
          if (iBranch < 0)
          {
            _logfile.WriteLine(" Warning: In " + msg + ", branch not found in nwk11 file => excluded.");
            okWarning = true;
            continue;
          }

          iPump = HECRAS4p1.nPumps;
          HECRAS4p1.nPumps++;
          HECRAS4p1.Pumps[iPump] = new HECRAS4p10_Pump();
          HECRAS4p1.Pumps[iPump].PS_From[0] = HECRAS4p1.RiverReaches[iBranch].Names[0];
          HECRAS4p1.Pumps[iPump].PS_From[1] = HECRAS4p1.RiverReaches[iBranch].Names[1];
          HECRAS4p1.Pumps[iPump].PS_To[0] = HECRAS4p1.RiverReaches[iBranch].Names[0];
          HECRAS4p1.Pumps[iPump].PS_To[1] = HECRAS4p1.RiverReaches[iBranch].Names[1];
          df = sOffsetPnt[iBranch] - _NWKF.pA[iXsection].chainage;
          HECRAS4p1.Pumps[iPump].fStation = (float)df * _fElev * _fSta;
          HECRAS4p1.Pumps[iPump].sStation = HECRAS4p1.Pumps[iPump].fStation.ToString(_sFormatSta);

          HECRAS4p1.Pumps[iPump].Name = _NWKF.pA[iXsection].label.Trim();
          HECRAS4p1.Pumps[iPump].PS_Header[0] = HECRAS4p1.Pumps[iPump].Name;
          HECRAS4p1.Pumps[iPump].Chainage = _NWKF.pA[iXsection].chainage;
          HECRAS4p1.Pumps[iPump].ChainageFromGIS_CutLine = (okWarning1) ? HECRAS4p1.Pumps[iPump].Chainage : brB[iBranch].ChainUp + brB[iBranch].GetPerimeterFromChainage(HECRAS4p1.Pumps[iPump].Chainage);

          // The header position is the reach point at the pump chainage, scaled and written with
          // up to three decimals into both coordinate pairs of the header.
          PointL pt = brB[iBranch].GetPointFromChainage(HECRAS4p1.Pumps[iPump].Chainage, out _);
          HECRAS4p1.Pumps[iPump].PS_Header[1] = (pt.X * _fElev).ToString("0.###");
          HECRAS4p1.Pumps[iPump].PS_Header[2] = (pt.Y * _fElev).ToString("0.###");
          HECRAS4p1.Pumps[iPump].PS_Header[5] = HECRAS4p1.Pumps[iPump].PS_Header[1];
          HECRAS4p1.Pumps[iPump].PS_Header[6] = HECRAS4p1.Pumps[iPump].PS_Header[2];
          if (checkBox_XNS11.Checked)
          {
            HECRAS4p1.Pumps[iPump].kXsectionUp = HECRAS4p10_Xsection.GetIndexUpM11chain(HECRAS4p1.RiverReaches[iBranch].Names[0], HECRAS4p1.Pumps[iPump].Chainage, HECRAS4p1.Xsections, HECRAS4p1.nXsections);
            HECRAS4p1.Pumps[iPump].kXsectionDn = HECRAS4p10_Xsection.GetIndexDnM11chain(HECRAS4p1.RiverReaches[iBranch].Names[0], HECRAS4p1.Pumps[iPump].Chainage, HECRAS4p1.Xsections, HECRAS4p1.nXsections);
          }

          // The from-station is the upstream section's station, or the reach start's station when
          // there is none; the to-station is the downstream section's, or the reach end's. For
          // example, offset 5000 m on a reach from 0 to 2000 m with no sections gives 5.000 and
          // 3.000 km.
          if (HECRAS4p1.Pumps[iPump].kXsectionUp > -1)
            HECRAS4p1.Pumps[iPump].PS_From[2] = HECRAS4p1.Xsections[HECRAS4p1.Pumps[iPump].kXsectionUp].sStation;
          else
          {
            df = sOffsetPnt[iBranch] - brB[iBranch].ChainUp;
            float fStaPump = (float)df * _fElev * _fSta;
            HECRAS4p1.Pumps[iPump].PS_From[2] = fStaPump.ToString(_sFormatSta);
          }
          HECRAS4p1.Pumps[iPump].PS_From[4] = "0";
          if (HECRAS4p1.Pumps[iPump].kXsectionDn > -1)
            HECRAS4p1.Pumps[iPump].PS_To[2] = HECRAS4p1.Xsections[HECRAS4p1.Pumps[iPump].kXsectionDn].sStation;
          else
          {
            df = sOffsetPnt[iBranch] - brB[iBranch].ChainDn;
            float fStaPump = (float)df * _fElev * _fSta;
            HECRAS4p1.Pumps[iPump].PS_To[2] = fStaPump.ToString(_sFormatSta);
          }
          HECRAS4p1.Pumps[iPump].PS_To[4] = "0";

          s = HECRAS4p1.Pumps[iPump].ImportFromMIKE11(_NWKF.pA[iXsection], _fElev);
          if (s.Length > 0)
          {
            _logfile.WriteLine(" Warning: In " + msg + ", " + s);
            okWarning = true;
          }
          // A negative first flow in the first group is handled by swapping the two ends and
          // negating every flow in that group; for example, [-2, -5] becomes [2, 5].
          if (HECRAS4p1.Pumps[iPump].GroupQ[0][0] < 0)
          {
            string[] sFrom = Math1D.Copy(HECRAS4p1.Pumps[iPump].PS_From);
            HECRAS4p1.Pumps[iPump].PS_From = Math1D.Copy(HECRAS4p1.Pumps[iPump].PS_To);
            HECRAS4p1.Pumps[iPump].PS_To = sFrom;
            for (int i = 0; i < HECRAS4p1.Pumps[iPump].nGroupHQ[0]; i++)
            { HECRAS4p1.Pumps[iPump].GroupQ[0][i] *= -1; }
          }

          // Each pump is paired with an inline structure at its location. If none exists, a dummy
          // weir is added at the pump's station and chainage.
          int iWeir = HECRAS4p10_InStruct.GetIndexUpM11chain(HECRAS4p1.RiverReaches[iBranch].Names[0], HECRAS4p1.Pumps[iPump].Chainage, _chainTol, HECRAS4p1.InStructs, HECRAS4p1.nInStructs);
          if (iWeir < 0)
          {
            _logfile.WriteLine(" Warning: Dummy Weir added in combination with the pump at " + HECRAS4p1.RiverReaches[iBranch].Names[0] + "," + HECRAS4p1.RiverReaches[iBranch].Names[1] + "," + HECRAS4p1.Pumps[iPump].sStation + " => manual adjustments may be necessary");
            okWarning = true;
            iWeir = HECRAS4p1.nInStructs;
            HECRAS4p1.nInStructs++;
            HECRAS4p1.InStructs[iWeir] = new HECRAS4p10_InStruct(HECRAS4p1.RiverReaches[iBranch].Names, iBranch, -1);
            HECRAS4p1.InStructs[iWeir].fStation = HECRAS4p1.Pumps[iPump].fStation;
            HECRAS4p1.InStructs[iWeir].sStation = HECRAS4p1.Pumps[iPump].sStation;
            HECRAS4p1.InStructs[iWeir].Desc = "Dummy Weir added in combination with the MIKE11 pump: " + HECRAS4p1.Pumps[iPump].Name;
            HECRAS4p1.InStructs[iWeir].Chainage = HECRAS4p1.Pumps[iPump].Chainage;
            HECRAS4p1.InStructs[iWeir].ChainageFromGIS_CutLine = HECRAS4p1.Pumps[iPump].ChainageFromGIS_CutLine;
            float laW = (float)Math.Round((HECRAS4p1.InStructs[iWeir].ChainageFromGIS_CutLine - brB[iBranch].ChainUp) * _fElev, 3);
            // Defaults are crest 1E10, half-width 1 and centre 0, giving stations -1 and 1 when no
            // section is used. With an upstream section, the crest is its highest elevation and
            // the width spans its median station plus and minus half its range. When a downstream
            // section also exists, the higher crest and smaller half-range win; for example,
            // crests 12.4 and 13.1 give 13.1. A downstream section alone leaves the defaults.
            double maxZ = 1E10;
            double rangeSta = 1;
            double medianSta = 0;
            if (checkBox_XNS11.Checked)
            {
              HECRAS4p1.InStructs[iWeir].kXsectionUp = HECRAS4p10_Xsection.GetIndexUpM11chain(HECRAS4p1.RiverReaches[iBranch].Names[0], HECRAS4p1.InStructs[iWeir].Chainage, HECRAS4p1.Xsections, HECRAS4p1.nXsections);
              HECRAS4p1.InStructs[iWeir].kXsectionDn = HECRAS4p10_Xsection.GetIndexDnM11chain(HECRAS4p1.RiverReaches[iBranch].Names[0], HECRAS4p1.InStructs[iWeir].Chainage, HECRAS4p1.Xsections, HECRAS4p1.nXsections);
              if (HECRAS4p1.InStructs[iWeir].kXsectionUp >= 0)
              {
                laW = (float)Math.Round((HECRAS4p1.InStructs[iWeir].ChainageFromGIS_CutLine - HECRAS4p1.Xsections[HECRAS4p1.InStructs[iWeir].kXsectionUp].ChainageFromGIS_CutLine) * _fElev, 3);
                maxZ = HECRAS4p1.Xsections[HECRAS4p1.InStructs[iWeir].kXsectionUp].Elev.Max() * _fElev;
                rangeSta = Math1D.GetRange(HECRAS4p1.Xsections[HECRAS4p1.InStructs[iWeir].kXsectionUp].StaE) * _fElev / 2;
                medianSta = Math1D.GetMedian(HECRAS4p1.Xsections[HECRAS4p1.InStructs[iWeir].kXsectionUp].StaE) * _fElev;
              }
              if (HECRAS4p1.InStructs[iWeir].kXsectionDn >= 0)
              {
                double maxZDn = HECRAS4p1.Xsections[HECRAS4p1.InStructs[iWeir].kXsectionDn].Elev.Max() * _fElev;
                double rangeStaDn = Math1D.GetRange(HECRAS4p1.Xsections[HECRAS4p1.InStructs[iWeir].kXsectionDn].StaE) * _fElev / 2;
                double medianStaDn = Math1D.GetMedian(HECRAS4p1.Xsections[HECRAS4p1.InStructs[iWeir].kXsectionDn].StaE) * _fElev;
                if (HECRAS4p1.InStructs[iWeir].kXsectionUp >= 0)
                {
                  if (maxZ < maxZDn)
                    maxZ = maxZDn;
                  if (rangeSta > rangeStaDn)
                    rangeSta = rangeStaDn;
                }
              }
            }
            //Define additional maxElev parameters
            HECRAS4p1.InStructs[iWeir].nStaElev = 2;
            HECRAS4p1.InStructs[iWeir].StaE = new float[] { (float)(medianSta - rangeSta), (float)(medianSta + rangeSta) };
            HECRAS4p1.InStructs[iWeir].Elev = new float[] { (float)maxZ, (float)maxZ };
            HECRAS4p1.InStructs[iWeir].StaE = Math1D.RoundD(HECRAS4p1.InStructs[iWeir].StaE, 3);
            HECRAS4p1.InStructs[iWeir].Elev = Math1D.RoundD(HECRAS4p1.InStructs[iWeir].Elev, 3);
            HECRAS4p1.InStructs[iWeir].WeirParam[0] = laW;
            // 0.3048 is scaled by _fElev, so it is written as 0.3048 in SI and as about 1.000 in
            // US units.
            HECRAS4p1.InStructs[iWeir].WeirParam[1] = (float)0.3048 * _fElev;
          }
        }
      }
      #endregion
      #region check stations
      toolStripProgressBar1.Value += 1;
      toolStripStatusLabel1.Text = "Checking river stations ...";
      System.Windows.Forms.Application.DoEvents();
      _logfile.WriteLine(toolStripStatusLabel1.Text);
      // Returns text listing stations shared by more than one feature; any text triggers the
      // advice to raise the decimals or merge structures.
      string sMsg = HECRAS4p1.ReportFeaturesAtSameStation();
      if (sMsg.Length > 0)
      {
        _logfile.WriteLine(" Warning: The following river stations contain more than one feature => you may want to ");
        _logfile.WriteLine("   1. increase the number of decimals and rerun the tool or ");
        _logfile.WriteLine("   2. merge manually some of the structures.");
        _logfile.Write(sMsg);
        okWarning = true;
      }
      #endregion
      #region Displaying warning messages case by case
      toolStripStatusLabel1.Text = "Checking software registration ...";
      System.Windows.Forms.Application.DoEvents();
      // Registration is checked again here. Without full functionality, only the first culvert,
      // bridge, inline structure and pump are kept, by lowering the counts, and intermediate
      // sections are removed.
      _currentRegistration.VerifyCodeInFile();
      if (!_currentRegistration.OkFullFunctionality)
      {
        _logfile.WriteLine("--------------------------------------------------------------------------------------------");
        _logfile.WriteLine("Software NOT Registered. A simplyfied version of the HEC-RAS geometry file may be generated.");
        _logfile.WriteLine("--------------------------------------------------------------------------------------------");
        _logfile.Flush();

        MessageBox.Show("A simplyfied version of the HEC-RAS geometry file may be generated", "Trial version notification", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        if (HECRAS4p1.nCulverts > 1)
        {
          _logfile.WriteLine(" Warning: Number of culverts reduced from " + HECRAS4p1.nCulverts.ToString() + " to 1.");
          _logfile.WriteLine("  Only a culvert at " + HECRAS4p1.Culverts[0].RiverReachNames[0] + "," + HECRAS4p1.Culverts[0].RiverReachNames[1] + "," + HECRAS4p1.Culverts[0].sStation + " was left");
          HECRAS4p1.nCulverts = 1;
        }
        if (HECRAS4p1.nBridges > 1)
        {
          _logfile.WriteLine(" Warning: Number of bridges reduced from " + HECRAS4p1.nBridges.ToString() + " to 1.");
          _logfile.WriteLine("  Only a bridge at " + HECRAS4p1.Bridges[0].RiverReachNames[0] + "," + HECRAS4p1.Bridges[0].RiverReachNames[1] + "," + HECRAS4p1.Bridges[0].sStation + " was left");
          HECRAS4p1.nBridges = 1;
        }
        if (HECRAS4p1.nInStructs > 1)
        {
          _logfile.WriteLine(" Warning: Number of inline structures reduced from " + HECRAS4p1.nInStructs.ToString() + " to 1.");
          _logfile.WriteLine("  Only an inline structure at " + HECRAS4p1.InStructs[0].RiverReachNames[0] + "," + HECRAS4p1.InStructs[0].RiverReachNames[1] + "," + HECRAS4p1.InStructs[0].sStation + " was left");
          HECRAS4p1.nInStructs = 1;
        }
        if (HECRAS4p1.nPumps > 1)
        {
          _logfile.WriteLine(" Warning: Number of pump stations reduced from " + HECRAS4p1.nPumps.ToString() + " to 1.");
          _logfile.WriteLine("  Only a pump at " + HECRAS4p1.Pumps[0].PS_From[0] + "," + HECRAS4p1.Pumps[0].PS_From[1] + " was left");
          HECRAS4p1.nPumps = 1;
        }
        if (HECRAS4p1.nXsections > 0)
        {
          toolStripStatusLabel1.Text = "Removing intermediate x-sections ...";
          System.Windows.Forms.Application.DoEvents();
          int nX0 = HECRAS4p1.nXsections;
          bool[] okRemove = new bool[HECRAS4p1.nXsections];
          int nX = HECRAS4p1.nXsections;
          // A section between two sections on the same reach becomes a removal candidate unless a
          // kept structure or pump names it as its upstream or downstream section. The first and
          // last sections are never candidates.
          for (iXsection = 1; iXsection < HECRAS4p1.nXsections - 1; iXsection++)
          {
            if (HECRAS4p1.Xsections[iXsection - 1].kRiverReaches == HECRAS4p1.Xsections[iXsection + 1].kRiverReaches)
            {
              okRemove[iXsection] = true;
              for (iBranch = 0; iBranch < HECRAS4p1.nCulverts; iBranch++)
              {
                if (HECRAS4p1.Culverts[iBranch].kXsectionUp == iXsection || HECRAS4p1.Culverts[iBranch].kXsectionDn == iXsection)
                  okRemove[iXsection] = false;
              }
              for (iBranch = 0; iBranch < HECRAS4p1.nBridges; iBranch++)
              {
                if (HECRAS4p1.Bridges[iBranch].kXsectionUp == iXsection || HECRAS4p1.Bridges[iBranch].kXsectionDn == iXsection)
                  okRemove[iXsection] = false;
              }
              for (iBranch = 0; iBranch < HECRAS4p1.nInStructs; iBranch++)
              {
                if (HECRAS4p1.InStructs[iBranch].kXsectionUp == iXsection || HECRAS4p1.InStructs[iBranch].kXsectionDn == iXsection)
                  okRemove[iXsection] = false;
              }
              for (iBranch = 0; iBranch < HECRAS4p1.nPumps; iBranch++)
              {
                if (HECRAS4p1.Pumps[iBranch].kXsectionUp == iXsection || HECRAS4p1.Pumps[iBranch].kXsectionDn == iXsection)
                  okRemove[iXsection] = false;
              }
            }
          }
          // iStart and iEnd track a run of consecutive candidates. When a kept section ends the
          // run, the run is walked from its last index to its first. Structures whose upstream
          // index equals i move to i-1, adding section i-1's length, and section i-1 absorbs
          // section i's lengths. Walking backwards lets lengths cascade into the kept section
          // before the run; for example, 100 m kept followed by 120 m and 80 m removed gives the
          // kept section 300 m.
          int iStart = -1, iEnd = -1;
          for (iXsection = 1; iXsection < HECRAS4p1.nXsections - 1; iXsection++)
          {
            if (okRemove[iXsection])
            {
              nX--;
              if (iStart == -1)
              {
                iStart = iXsection;
                iEnd = iXsection;
              }
              else
                iEnd++;
            }
            else if (iStart > 0)
            {
              for (int i = iEnd; i >= iStart; i--)
              {
                for (iBranch = 0; iBranch < HECRAS4p1.nCulverts; iBranch++)
                {
                  if (HECRAS4p1.Culverts[iBranch].kXsectionUp == i)
                  {
                    HECRAS4p1.Culverts[iBranch].addUpstreamDistance(HECRAS4p1.Xsections[i - 1].DnLengths[1]);
                    HECRAS4p1.Culverts[iBranch].kXsectionUp--;
                  }
                }
                for (iBranch = 0; iBranch < HECRAS4p1.nBridges; iBranch++)
                {
                  if (HECRAS4p1.Bridges[iBranch].kXsectionUp == i)
                  {
                    HECRAS4p1.Bridges[iBranch].BridgeCulvertParam[0] += HECRAS4p1.Xsections[i - 1].DnLengths[1];
                    HECRAS4p1.Bridges[iBranch].kXsectionUp--;
                  }
                }
                for (iBranch = 0; iBranch < HECRAS4p1.nInStructs; iBranch++)
                {
                  if (HECRAS4p1.InStructs[iBranch].kXsectionUp == i)
                  {
                    HECRAS4p1.InStructs[iBranch].WeirParam[0] += HECRAS4p1.Xsections[i - 1].DnLengths[1];
                    HECRAS4p1.InStructs[iBranch].kXsectionUp--;
                  }
                }
                for (iBranch = 0; iBranch < HECRAS4p1.nPumps; iBranch++)
                {
                  if (HECRAS4p1.Pumps[iBranch].kXsectionUp == i)
                  {
                    HECRAS4p1.Pumps[iBranch].kXsectionUp--;
                  }
                }
                for (int k = 0; k < HECRAS4p1.Xsections[i].DnLengths.Length; k++)
                  HECRAS4p1.Xsections[i - 1].DnLengths[k] += HECRAS4p1.Xsections[i].DnLengths[k];
              }
              iStart = -1;
            }
          }

          // Copies the kept sections, in order, into an array of exactly the kept count.
          n = 0;
          HECRAS4p10_Xsection[] XS = new HECRAS4p10_Xsection[nX];
          for (iXsection = 0; iXsection < HECRAS4p1.nXsections; iXsection++)
          {
            if (!okRemove[iXsection])
            {
              XS[n] = HECRAS4p1.Xsections[iXsection];
              n++;
            }
          }
          HECRAS4p1.Xsections = XS;
          HECRAS4p1.nXsections = nX;
          if (nX0 > HECRAS4p1.nXsections)
            _logfile.WriteLine(" Warning: Number of cross sections reduced from " + nX0.ToString() + " to " + HECRAS4p1.nXsections.ToString());
        }
      }
      #endregion
      _logfile.WriteLine("Writing HEC-RAS geometry file " + HECRAS4p1.FileName + " ...");
      // Write returns error text that is empty on success; it decides the final message and
      // whether the run is counted.
      s = HECRAS4p1.Write(false);
      if (s.Length > 0)
        _logfile.WriteLine(s);

      toolStripProgressBar1.Value = toolStripProgressBar1.Maximum;
      string sFinal = (s.Length > 0) ? "HEC-RAS file not created." : "HEC-RAS file created " + (okWarning ? "with warnings." : "successfully.");
      _logfile.WriteLine(sFinal);
      toolStripStatusLabel1.Text = sFinal;
      _logfile.Display();
      if (s.Length == 0)
        _UT.nExecutions++;
    }
    /// <summary>
    /// Sets each dialog's starting folder only if it has none yet, so the first folder chosen for
    /// either file becomes the starting folder for the other.
    /// </summary>
    private void UpdateInitialDir(string sDir)
    {
      if (!string.IsNullOrEmpty(sDir))
      {
        if (openFileDialog_NWK11File.InitialDirectory.Length == 0)
          openFileDialog_NWK11File.InitialDirectory = sDir;

        if (openFileDialog_XNS11File.InitialDirectory.Length == 0)
          openFileDialog_XNS11File.InitialDirectory = sDir;
      }
    }

    /// <summary>
    /// Picking a folder in the list clears the file name and opens the nwk11 dialog in that folder;
    /// nothing happens while the form itself is changing the list.
    /// </summary>
    private void comboBox_NWK11Path_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (!_okChanging)
      {
        textBox_NWK11Name.Text = "";
        button_NWK11File_Click(null, null);
      }
    }
    private void comboBox_XNS11Path_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (!_okChanging)
      {
        textBox_XNS11Name.Text = "";
        button_XNS11File_Click(null, null);
      }
    }
    /// <summary>
    /// Ticking the box enables the cross-section controls and re-evaluates Convert. It also opens
    /// the picker at once when no file has been chosen yet.
    /// </summary>
    private void checkBox_XNS11_CheckedChanged(object sender, System.EventArgs e)
    {
      button_XNS11File.Enabled = checkBox_XNS11.Checked;
      comboBox_XNS11Path.Enabled = checkBox_XNS11.Checked;
      Enable_button_Execute();
      if (checkBox_XNS11.Checked && textBox_XNS11Name.Text == "")
        button_XNS11File_Click(null, null);
    }

    /// <summary>
    /// Sets _fElev and refills the station-unit list. Selecting its second item, kilometres or
    /// miles, fires that list's handler, so _fSta and the decimals follow every change of units.
    /// </summary>
    private void comboBox_Units_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (comboBox_Units.SelectedIndex == 0)
      {
        _fElev = 1;
        comboBox_RiverStaUnits.Items.Clear();
        comboBox_RiverStaUnits.Items.Add("meters");
        comboBox_RiverStaUnits.Items.Add("kilometers");
        comboBox_RiverStaUnits.SelectedIndex = 1;
        label_GapUnit.Text = "meters";
      }
      else
      {
        _fElev = (float)3.28084;
        comboBox_RiverStaUnits.Items.Clear();
        comboBox_RiverStaUnits.Items.Add("feet");
        comboBox_RiverStaUnits.Items.Add("miles");
        comboBox_RiverStaUnits.SelectedIndex = 1;
        label_GapUnit.Text = "feet";
      }
    }
    /// <summary>
    /// Metres or feet give factor 1 and 0 decimals; kilometres give 0.001 and miles 1/5280, both
    /// with 3 decimals. For example, 12467 ft of station distance becomes 2.361 miles. Changing the
    /// decimal value fires the format handler.
    /// </summary>
    private void comboBox_RiverStaUnits_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (comboBox_RiverStaUnits.SelectedIndex == 0)  //meters or feet
        _fSta = 1;
      else if (comboBox_Units.SelectedIndex == 0)    //kilometers
        _fSta = (float)1E-3;
      else                                           //miles
        _fSta = (float)1 / 5280;
      numericUpDown_RiverStaDec.Value = (comboBox_RiverStaUnits.SelectedIndex == 0) ? 0 : 3;
    }
    /// <summary>
    /// Rebuilds the station format from the decimal count, which the designer limits to 0 through
    /// 5.
    /// </summary>
    private void numericUpDown_RiverStaDec_ValueChanged(object sender, System.EventArgs e)
    {
      _sFormatSta = Math0D.GetToStringDecimalFormat((int)numericUpDown_RiverStaDec.Value, 0);
    }
    /// <summary>
    /// Closes the log and records usage before the window closes.
    /// </summary>
    private void FormMIKE11toHECRAS_FormClosing(object sender, FormClosingEventArgs e)
    {
      _logfile.Close(false);
      _UT.Record();
    }

    /// <summary>
    /// Disposes the designer container's components along with the form.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. Convert and the cross-section controls start disabled. The decimals range
    /// from 0 to 5 and start at 3. The gap has one decimal, a minimum of 0.1 and a default of 1.
    /// The window is fixed at 470 by 320.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMIKE11toHECRAS));
      this.menuStrip1 = new System.Windows.Forms.MenuStrip();
      this.licenseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.statusStrip1 = new System.Windows.Forms.StatusStrip();
      this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
      this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
      this.openFileDialog_NWK11File = new System.Windows.Forms.OpenFileDialog();
      this.openFileDialog_XNS11File = new System.Windows.Forms.OpenFileDialog();
      this.groupBox_XNS11 = new System.Windows.Forms.GroupBox();
      this.checkBox_XNS11 = new System.Windows.Forms.CheckBox();
      this.comboBox_XNS11Path = new System.Windows.Forms.ComboBox();
      this.label_XNS11Path = new System.Windows.Forms.Label();
      this.textBox_XNS11Name = new System.Windows.Forms.TextBox();
      this.button_XNS11File = new System.Windows.Forms.Button();
      this.label_XNS11Name = new System.Windows.Forms.Label();
      this.groupBox_NWK11 = new System.Windows.Forms.GroupBox();
      this.comboBox_NWK11Path = new System.Windows.Forms.ComboBox();
      this.label_NWK11Path = new System.Windows.Forms.Label();
      this.textBox_NWK11Name = new System.Windows.Forms.TextBox();
      this.button_NWK11File = new System.Windows.Forms.Button();
      this.label_NWK11Name = new System.Windows.Forms.Label();
      this.button_Execute = new System.Windows.Forms.Button();
      this.comboBox_Units = new System.Windows.Forms.ComboBox();
      this.label_Units = new System.Windows.Forms.Label();
      this.label_RiverStaUnits = new System.Windows.Forms.Label();
      this.numericUpDown_RiverStaDec = new System.Windows.Forms.NumericUpDown();
      this.label_RiverStaDec = new System.Windows.Forms.Label();
      this.comboBox_RiverStaUnits = new System.Windows.Forms.ComboBox();
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.tabPage1 = new System.Windows.Forms.TabPage();
      this.tabPage2 = new System.Windows.Forms.TabPage();
      this.checkBox_Markers13 = new System.Windows.Forms.CheckBox();
      this.checkBox_DisplayXs = new System.Windows.Forms.CheckBox();
      this.numericUpDown_Gap = new System.Windows.Forms.NumericUpDown();
      this.label_GapUnit = new System.Windows.Forms.Label();
      this.label_Gap = new System.Windows.Forms.Label();
      this.menuStrip1.SuspendLayout();
      this.statusStrip1.SuspendLayout();
      this.groupBox_XNS11.SuspendLayout();
      this.groupBox_NWK11.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RiverStaDec)).BeginInit();
      this.tabControl1.SuspendLayout();
      this.tabPage1.SuspendLayout();
      this.tabPage2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Gap)).BeginInit();
      this.SuspendLayout();
      // 
      // menuStrip1
      // 
      this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.licenseToolStripMenuItem});
      this.menuStrip1.Location = new System.Drawing.Point(0, 0);
      this.menuStrip1.Name = "menuStrip1";
      this.menuStrip1.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.menuStrip1.Size = new System.Drawing.Size(454, 24);
      this.menuStrip1.TabIndex = 49;
      this.menuStrip1.Text = "menuStrip1";
      // 
      // licenseToolStripMenuItem
      // 
      this.licenseToolStripMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this.licenseToolStripMenuItem.Name = "licenseToolStripMenuItem";
      this.licenseToolStripMenuItem.Size = new System.Drawing.Size(52, 20);
      this.licenseToolStripMenuItem.Text = "About";
      this.licenseToolStripMenuItem.Click += new System.EventHandler(this.licenseToolStripMenuItem_Click);
      // 
      // statusStrip1
      // 
      this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar1,
            this.toolStripStatusLabel1});
      this.statusStrip1.Location = new System.Drawing.Point(0, 259);
      this.statusStrip1.Name = "statusStrip1";
      this.statusStrip1.Size = new System.Drawing.Size(454, 22);
      this.statusStrip1.TabIndex = 52;
      this.statusStrip1.Text = "statusStrip1";
      // 
      // toolStripProgressBar1
      // 
      this.toolStripProgressBar1.Name = "toolStripProgressBar1";
      this.toolStripProgressBar1.Size = new System.Drawing.Size(200, 16);
      // 
      // toolStripStatusLabel1
      // 
      this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
      this.toolStripStatusLabel1.Size = new System.Drawing.Size(16, 17);
      this.toolStripStatusLabel1.Text = "...";
      // 
      // openFileDialog_NWK11File
      // 
      this.openFileDialog_NWK11File.DefaultExt = "*.nwk11";
      this.openFileDialog_NWK11File.FileName = "*.nwk11";
      this.openFileDialog_NWK11File.Filter = "nwk11 files|*.nwk11|All files|*.*";
      this.openFileDialog_NWK11File.Title = "New nwk11 file";
      // 
      // openFileDialog_XNS11File
      // 
      this.openFileDialog_XNS11File.DefaultExt = "*.txt";
      this.openFileDialog_XNS11File.FileName = "*.txt";
      this.openFileDialog_XNS11File.Filter = "txt files|*.txt|dat files|*.dat|All files|*.*";
      this.openFileDialog_XNS11File.Title = "Previous xns11 file (raw data exported as text)";
      // 
      // groupBox_XNS11
      // 
      this.groupBox_XNS11.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox_XNS11.Controls.Add(this.checkBox_XNS11);
      this.groupBox_XNS11.Controls.Add(this.comboBox_XNS11Path);
      this.groupBox_XNS11.Controls.Add(this.label_XNS11Path);
      this.groupBox_XNS11.Controls.Add(this.textBox_XNS11Name);
      this.groupBox_XNS11.Controls.Add(this.button_XNS11File);
      this.groupBox_XNS11.Controls.Add(this.label_XNS11Name);
      this.groupBox_XNS11.Location = new System.Drawing.Point(8, 88);
      this.groupBox_XNS11.Name = "groupBox_XNS11";
      this.groupBox_XNS11.Size = new System.Drawing.Size(425, 93);
      this.groupBox_XNS11.TabIndex = 2;
      this.groupBox_XNS11.TabStop = false;
      this.groupBox_XNS11.Text = "Cross Section xns11 File (raw data exported as text with MIKEZERO in SI units)";
      // 
      // checkBox_XNS11
      // 
      this.checkBox_XNS11.AutoSize = true;
      this.checkBox_XNS11.Location = new System.Drawing.Point(11, 19);
      this.checkBox_XNS11.Name = "checkBox_XNS11";
      this.checkBox_XNS11.Size = new System.Drawing.Size(121, 17);
      this.checkBox_XNS11.TabIndex = 1;
      this.checkBox_XNS11.Text = "Include X-Sections?";
      this.checkBox_XNS11.UseVisualStyleBackColor = true;
      this.checkBox_XNS11.CheckedChanged += new System.EventHandler(this.checkBox_XNS11_CheckedChanged);
      // 
      // comboBox_XNS11Path
      // 
      this.comboBox_XNS11Path.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBox_XNS11Path.Enabled = false;
      this.comboBox_XNS11Path.FormattingEnabled = true;
      this.comboBox_XNS11Path.Location = new System.Drawing.Point(46, 64);
      this.comboBox_XNS11Path.MaxDropDownItems = 4;
      this.comboBox_XNS11Path.Name = "comboBox_XNS11Path";
      this.comboBox_XNS11Path.Size = new System.Drawing.Size(375, 21);
      this.comboBox_XNS11Path.TabIndex = 4;
      this.comboBox_XNS11Path.SelectedIndexChanged += new System.EventHandler(this.comboBox_XNS11Path_SelectedIndexChanged);
      // 
      // label_XNS11Path
      // 
      this.label_XNS11Path.AutoSize = true;
      this.label_XNS11Path.Location = new System.Drawing.Point(8, 69);
      this.label_XNS11Path.Name = "label_XNS11Path";
      this.label_XNS11Path.Size = new System.Drawing.Size(32, 13);
      this.label_XNS11Path.TabIndex = 0;
      this.label_XNS11Path.Text = "Path:";
      // 
      // textBox_XNS11Name
      // 
      this.textBox_XNS11Name.Location = new System.Drawing.Point(68, 40);
      this.textBox_XNS11Name.Name = "textBox_XNS11Name";
      this.textBox_XNS11Name.ReadOnly = true;
      this.textBox_XNS11Name.Size = new System.Drawing.Size(310, 20);
      this.textBox_XNS11Name.TabIndex = 2;
      // 
      // button_XNS11File
      // 
      this.button_XNS11File.Enabled = false;
      this.button_XNS11File.Location = new System.Drawing.Point(384, 39);
      this.button_XNS11File.Name = "button_XNS11File";
      this.button_XNS11File.Size = new System.Drawing.Size(37, 22);
      this.button_XNS11File.TabIndex = 3;
      this.button_XNS11File.Text = "...";
      this.button_XNS11File.UseVisualStyleBackColor = true;
      this.button_XNS11File.Click += new System.EventHandler(this.button_XNS11File_Click);
      // 
      // label_XNS11Name
      // 
      this.label_XNS11Name.AutoSize = true;
      this.label_XNS11Name.Location = new System.Drawing.Point(8, 44);
      this.label_XNS11Name.Name = "label_XNS11Name";
      this.label_XNS11Name.Size = new System.Drawing.Size(57, 13);
      this.label_XNS11Name.TabIndex = 0;
      this.label_XNS11Name.Text = "File Name:";
      // 
      // groupBox_NWK11
      // 
      this.groupBox_NWK11.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox_NWK11.Controls.Add(this.comboBox_NWK11Path);
      this.groupBox_NWK11.Controls.Add(this.label_NWK11Path);
      this.groupBox_NWK11.Controls.Add(this.textBox_NWK11Name);
      this.groupBox_NWK11.Controls.Add(this.button_NWK11File);
      this.groupBox_NWK11.Controls.Add(this.label_NWK11Name);
      this.groupBox_NWK11.Location = new System.Drawing.Point(8, 6);
      this.groupBox_NWK11.Name = "groupBox_NWK11";
      this.groupBox_NWK11.Size = new System.Drawing.Size(426, 76);
      this.groupBox_NWK11.TabIndex = 1;
      this.groupBox_NWK11.TabStop = false;
      this.groupBox_NWK11.Text = "Network nwk11 File";
      // 
      // comboBox_NWK11Path
      // 
      this.comboBox_NWK11Path.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBox_NWK11Path.FormattingEnabled = true;
      this.comboBox_NWK11Path.Location = new System.Drawing.Point(46, 45);
      this.comboBox_NWK11Path.MaxDropDownItems = 4;
      this.comboBox_NWK11Path.Name = "comboBox_NWK11Path";
      this.comboBox_NWK11Path.Size = new System.Drawing.Size(376, 21);
      this.comboBox_NWK11Path.TabIndex = 3;
      this.comboBox_NWK11Path.SelectedIndexChanged += new System.EventHandler(this.comboBox_NWK11Path_SelectedIndexChanged);
      // 
      // label_NWK11Path
      // 
      this.label_NWK11Path.AutoSize = true;
      this.label_NWK11Path.Location = new System.Drawing.Point(8, 50);
      this.label_NWK11Path.Name = "label_NWK11Path";
      this.label_NWK11Path.Size = new System.Drawing.Size(32, 13);
      this.label_NWK11Path.TabIndex = 0;
      this.label_NWK11Path.Text = "Path:";
      // 
      // textBox_NWK11Name
      // 
      this.textBox_NWK11Name.Location = new System.Drawing.Point(68, 21);
      this.textBox_NWK11Name.Name = "textBox_NWK11Name";
      this.textBox_NWK11Name.ReadOnly = true;
      this.textBox_NWK11Name.Size = new System.Drawing.Size(311, 20);
      this.textBox_NWK11Name.TabIndex = 1;
      // 
      // button_NWK11File
      // 
      this.button_NWK11File.Location = new System.Drawing.Point(385, 20);
      this.button_NWK11File.Name = "button_NWK11File";
      this.button_NWK11File.Size = new System.Drawing.Size(37, 22);
      this.button_NWK11File.TabIndex = 2;
      this.button_NWK11File.Text = "...";
      this.button_NWK11File.UseVisualStyleBackColor = true;
      this.button_NWK11File.Click += new System.EventHandler(this.button_NWK11File_Click);
      // 
      // label_NWK11Name
      // 
      this.label_NWK11Name.AutoSize = true;
      this.label_NWK11Name.Location = new System.Drawing.Point(8, 25);
      this.label_NWK11Name.Name = "label_NWK11Name";
      this.label_NWK11Name.Size = new System.Drawing.Size(57, 13);
      this.label_NWK11Name.TabIndex = 0;
      this.label_NWK11Name.Text = "File Name:";
      // 
      // button_Execute
      // 
      this.button_Execute.Enabled = false;
      this.button_Execute.Location = new System.Drawing.Point(354, 146);
      this.button_Execute.Name = "button_Execute";
      this.button_Execute.Size = new System.Drawing.Size(81, 51);
      this.button_Execute.TabIndex = 4;
      this.button_Execute.Text = "Convert to HEC-RAS";
      this.button_Execute.UseVisualStyleBackColor = true;
      this.button_Execute.Click += new System.EventHandler(this.button_Execute_Click);
      // 
      // comboBox_Units
      // 
      this.comboBox_Units.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBox_Units.FormattingEnabled = true;
      this.comboBox_Units.Items.AddRange(new object[] {
            "SI or Metric",
            "US Customary"});
      this.comboBox_Units.Location = new System.Drawing.Point(118, 9);
      this.comboBox_Units.MaxDropDownItems = 10;
      this.comboBox_Units.Name = "comboBox_Units";
      this.comboBox_Units.Size = new System.Drawing.Size(105, 21);
      this.comboBox_Units.TabIndex = 1;
      this.comboBox_Units.Tag = "";
      this.comboBox_Units.SelectedIndexChanged += new System.EventHandler(this.comboBox_Units_SelectedIndexChanged);
      // 
      // label_Units
      // 
      this.label_Units.AutoSize = true;
      this.label_Units.Location = new System.Drawing.Point(14, 12);
      this.label_Units.Name = "label_Units";
      this.label_Units.Size = new System.Drawing.Size(71, 13);
      this.label_Units.TabIndex = 53;
      this.label_Units.Text = "Units System:";
      // 
      // label_RiverStaUnits
      // 
      this.label_RiverStaUnits.AutoSize = true;
      this.label_RiverStaUnits.Location = new System.Drawing.Point(14, 41);
      this.label_RiverStaUnits.Name = "label_RiverStaUnits";
      this.label_RiverStaUnits.Size = new System.Drawing.Size(98, 13);
      this.label_RiverStaUnits.TabIndex = 55;
      this.label_RiverStaUnits.Text = "River Station Units:";
      // 
      // numericUpDown_RiverStaDec
      // 
      this.numericUpDown_RiverStaDec.Location = new System.Drawing.Point(320, 37);
      this.numericUpDown_RiverStaDec.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
      this.numericUpDown_RiverStaDec.Name = "numericUpDown_RiverStaDec";
      this.numericUpDown_RiverStaDec.Size = new System.Drawing.Size(47, 20);
      this.numericUpDown_RiverStaDec.TabIndex = 3;
      this.numericUpDown_RiverStaDec.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.numericUpDown_RiverStaDec.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
      this.numericUpDown_RiverStaDec.ValueChanged += new System.EventHandler(this.numericUpDown_RiverStaDec_ValueChanged);
      // 
      // label_RiverStaDec
      // 
      this.label_RiverStaDec.AutoSize = true;
      this.label_RiverStaDec.Location = new System.Drawing.Point(231, 41);
      this.label_RiverStaDec.Name = "label_RiverStaDec";
      this.label_RiverStaDec.Size = new System.Drawing.Size(83, 13);
      this.label_RiverStaDec.TabIndex = 57;
      this.label_RiverStaDec.Text = "Decimal Places:";
      // 
      // comboBox_RiverStaUnits
      // 
      this.comboBox_RiverStaUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBox_RiverStaUnits.FormattingEnabled = true;
      this.comboBox_RiverStaUnits.Items.AddRange(new object[] {
            "SI or Metric",
            "US Customary"});
      this.comboBox_RiverStaUnits.Location = new System.Drawing.Point(118, 37);
      this.comboBox_RiverStaUnits.MaxDropDownItems = 10;
      this.comboBox_RiverStaUnits.Name = "comboBox_RiverStaUnits";
      this.comboBox_RiverStaUnits.Size = new System.Drawing.Size(105, 21);
      this.comboBox_RiverStaUnits.TabIndex = 2;
      this.comboBox_RiverStaUnits.Tag = "";
      this.comboBox_RiverStaUnits.SelectedIndexChanged += new System.EventHandler(this.comboBox_RiverStaUnits_SelectedIndexChanged);
      // 
      // tabControl1
      // 
      this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tabControl1.Controls.Add(this.tabPage1);
      this.tabControl1.Controls.Add(this.tabPage2);
      this.tabControl1.Location = new System.Drawing.Point(3, 27);
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.Size = new System.Drawing.Size(451, 229);
      this.tabControl1.TabIndex = 53;
      // 
      // tabPage1
      // 
      this.tabPage1.Controls.Add(this.groupBox_NWK11);
      this.tabPage1.Controls.Add(this.groupBox_XNS11);
      this.tabPage1.Location = new System.Drawing.Point(4, 22);
      this.tabPage1.Name = "tabPage1";
      this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage1.Size = new System.Drawing.Size(443, 203);
      this.tabPage1.TabIndex = 0;
      this.tabPage1.Text = "MIKE11 Files";
      this.tabPage1.UseVisualStyleBackColor = true;
      // 
      // tabPage2
      // 
      this.tabPage2.Controls.Add(this.checkBox_Markers13);
      this.tabPage2.Controls.Add(this.checkBox_DisplayXs);
      this.tabPage2.Controls.Add(this.numericUpDown_RiverStaDec);
      this.tabPage2.Controls.Add(this.numericUpDown_Gap);
      this.tabPage2.Controls.Add(this.label_RiverStaDec);
      this.tabPage2.Controls.Add(this.label_GapUnit);
      this.tabPage2.Controls.Add(this.comboBox_RiverStaUnits);
      this.tabPage2.Controls.Add(this.label_Gap);
      this.tabPage2.Controls.Add(this.comboBox_Units);
      this.tabPage2.Controls.Add(this.label_RiverStaUnits);
      this.tabPage2.Controls.Add(this.label_Units);
      this.tabPage2.Controls.Add(this.button_Execute);
      this.tabPage2.Location = new System.Drawing.Point(4, 22);
      this.tabPage2.Name = "tabPage2";
      this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage2.Size = new System.Drawing.Size(443, 203);
      this.tabPage2.TabIndex = 1;
      this.tabPage2.Text = "Options";
      this.tabPage2.UseVisualStyleBackColor = true;
      // 
      // checkBox_Markers13
      // 
      this.checkBox_Markers13.AutoSize = true;
      this.checkBox_Markers13.Checked = true;
      this.checkBox_Markers13.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBox_Markers13.Location = new System.Drawing.Point(17, 92);
      this.checkBox_Markers13.Name = "checkBox_Markers13";
      this.checkBox_Markers13.Size = new System.Drawing.Size(352, 17);
      this.checkBox_Markers13.TabIndex = 59;
      this.checkBox_Markers13.Text = "Limit imported cross section profile to points between markers 1 and 3";
      this.checkBox_Markers13.UseVisualStyleBackColor = true;
      // 
      // checkBox_DisplayXs
      // 
      this.checkBox_DisplayXs.AutoSize = true;
      this.checkBox_DisplayXs.Location = new System.Drawing.Point(17, 115);
      this.checkBox_DisplayXs.Name = "checkBox_DisplayXs";
      this.checkBox_DisplayXs.Size = new System.Drawing.Size(222, 17);
      this.checkBox_DisplayXs.TabIndex = 58;
      this.checkBox_DisplayXs.Text = "Output cross section conversion in log file";
      this.checkBox_DisplayXs.UseVisualStyleBackColor = true;
      // 
      // numericUpDown_Gap
      // 
      this.numericUpDown_Gap.DecimalPlaces = 1;
      this.numericUpDown_Gap.Location = new System.Drawing.Point(295, 66);
      this.numericUpDown_Gap.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
      this.numericUpDown_Gap.Name = "numericUpDown_Gap";
      this.numericUpDown_Gap.Size = new System.Drawing.Size(72, 20);
      this.numericUpDown_Gap.TabIndex = 12;
      this.numericUpDown_Gap.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.numericUpDown_Gap.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      // 
      // label_GapUnit
      // 
      this.label_GapUnit.AutoSize = true;
      this.label_GapUnit.Location = new System.Drawing.Point(373, 70);
      this.label_GapUnit.Name = "label_GapUnit";
      this.label_GapUnit.Size = new System.Drawing.Size(13, 13);
      this.label_GapUnit.TabIndex = 11;
      this.label_GapUnit.Text = "ft";
      // 
      // label_Gap
      // 
      this.label_Gap.AutoSize = true;
      this.label_Gap.Location = new System.Drawing.Point(14, 70);
      this.label_Gap.Name = "label_Gap";
      this.label_Gap.Size = new System.Drawing.Size(278, 13);
      this.label_Gap.TabIndex = 10;
      this.label_Gap.Text = "Gap to use when splitting MIKE11 branches into reaches:";
      // 
      // FormMIKE11toHECRAS
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(454, 281);
      this.Controls.Add(this.tabControl1);
      this.Controls.Add(this.statusStrip1);
      this.Controls.Add(this.menuStrip1);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(470, 320);
      this.MinimumSize = new System.Drawing.Size(470, 320);
      this.Name = "FormMIKE11toHECRAS";
      this.Text = "Convert MIKE11 files into a HEC-RAS geometry file";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMIKE11toHECRAS_FormClosing);
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      this.statusStrip1.ResumeLayout(false);
      this.statusStrip1.PerformLayout();
      this.groupBox_XNS11.ResumeLayout(false);
      this.groupBox_XNS11.PerformLayout();
      this.groupBox_NWK11.ResumeLayout(false);
      this.groupBox_NWK11.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RiverStaDec)).EndInit();
      this.tabControl1.ResumeLayout(false);
      this.tabPage1.ResumeLayout(false);
      this.tabPage2.ResumeLayout(false);
      this.tabPage2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Gap)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
