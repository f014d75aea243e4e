/*
 * Integration tests that drive the converter's main window through reflection: they read private
 * fields, invoke private handlers and close modal windows with a UI timer. Each test builds a
 * fresh form and its own temporary folder. Inputs go straight into the form's readers, then the
 * convert handler runs, and the geometry file and the log are checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace EvnoMex.Tests
{
  /// <summary>
  /// The jobs, run through the main window as the program joins it. test.runsettings points HOME
  /// at a temporary folder, so the toolbox folder and the usage file are made there.
  /// </summary>
  public class FormTests : IDisposable
  {
    readonly string _home = Environment.GetEnvironmentVariable("HOME");
    /// <summary>
    /// The GUID gives each test instance its own folder, because xUnit builds a new instance for
    /// each test.
    /// </summary>
    readonly string _dir = Path.Combine(Path.GetTempPath(), "m11hr_" + Guid.NewGuid().ToString("N"));
    readonly FormMIKE11toHECRAS _form;

    public FormTests()
    {
      Directory.CreateDirectory(_dir);
      _form = new FormMIKE11toHECRAS();
    }

    public void Dispose()
    {
      _form.Dispose();
      Directory.Delete(_dir, true);
    }

    T Get<T>(string name) { return (T)typeof(FormMIKE11toHECRAS).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_form); }

    void Call(string name, params object[] args) { typeof(FormMIKE11toHECRAS).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_form, args); }

    /// <summary>
    /// Runs `run` while a timer hands every other open window (message box, dialog, log) to
    /// `seen` and closes it.
    /// </summary>
    void ClosingWindows(Action run, Action<Form> seen = null)
    {
      // A Windows Forms timer ticks on the UI thread, even inside a modal dialog's message loop,
      // so it can close that dialog while run is blocked.
      Timer timer = new Timer { Interval = 200 };
      timer.Tick += (s, e) =>
      {
        // ToArray takes a snapshot first, because closing a form removes it from
        // Application.OpenForms during the loop.
        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != _form).ToArray())
        {
          seen?.Invoke(f);
          f.Close();
        }
      };
      timer.Start();
      try { run(); }
      finally { timer.Stop(); }
    }

    [Fact]
    public void Start_OpensTheMainWindowInTrialMode()
    {
      Assert.Equal("Convert MIKE11 files into a HEC-RAS geometry file", _form.Text);
      Assert.Equal(new[] { "MIKE11 Files", "Options" }, Get<TabControl>("tabControl1").TabPages.Cast<TabPage>().Select(p => p.Text));
      Assert.False(Get<Button>("button_Execute").Enabled);
      // Registration only ever sets OkFullFunctionality to false, so this holds whatever licence
      // file exists.
      Assert.False(Get<Registration>("_currentRegistration").OkFullFunctionality);
      string toolbox = Registration.GetGartenixToolboxPath();
      Assert.StartsWith(_home, toolbox);
      Assert.Equal(toolbox, Get<ComboBox>("comboBox_NWK11Path").SelectedItem);
    }

    [Fact]
    public void About_ShowsToolVersionMacAndLicenceState()
    {
      string text = "";
      // The handler is called with a null sender; seen joins the text of the dialog's top-level
      // controls, one per line.
      ClosingWindows(() => Call("licenseToolStripMenuItem_Click", null, EventArgs.Empty), f => text = string.Join("\n", f.Controls.Cast<Control>().Select(c => c.Text)));
      Assert.Contains("MIKE11toHEC-RAS", text);
      Assert.Contains("Tool to Convert from MIKE11 to HEC-RAS", text);
      Assert.Contains("Version: ", text);
      Assert.Contains("MAC address: " + Get<Registration>("_currentRegistration").MacAddress, text);
      Assert.Contains("NOT registered", text);
    }

    [Fact]
    public void RecentFolders_BothListsOfferEveryFolderAndAChoiceReopensTheDialogThere()
    {
      string a = Path.Combine(_dir, "a"), b = Path.Combine(_dir, "b");
      Directory.CreateDirectory(a);
      Directory.CreateDirectory(b);
      Get<TextBox>("textBox_NWK11Name").Text = "net.nwk11";
      // As the file handlers do after their dialogs.
      typeof(FormMIKE11toHECRAS).GetField("_okChanging", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_form, true);
      // Index 0 selects the folder in the network list and index 1 selects it in the section list,
      // as the assertions below show.
      Call("updateComboBox_Path", a, 0);
      Call("updateComboBox_Path", b, 1);
      typeof(FormMIKE11toHECRAS).GetField("_okChanging", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_form, false);
      ComboBox nwk = Get<ComboBox>("comboBox_NWK11Path"), xns = Get<ComboBox>("comboBox_XNS11Path");
      Assert.Equal(3, nwk.Items.Count);
      Assert.Equal(nwk.Items.Cast<string>(), xns.Items.Cast<string>());
      Assert.Equal(a, nwk.SelectedItem);
      Assert.Equal(b, xns.SelectedItem);

      // With _okChanging off, the handler clears the file name and points the file dialog at the
      // chosen folder; closing the dialog is logged as a cancel.
      ClosingWindows(() => Call("comboBox_NWK11Path_SelectedIndexChanged", null, EventArgs.Empty));
      Assert.Equal("", Get<TextBox>("textBox_NWK11Name").Text);
      Assert.Equal(a, Get<OpenFileDialog>("openFileDialog_NWK11File").InitialDirectory);
      Assert.Contains("Canceled. Input Network nwk11 File file not read.", Get<Log>("_logfile").ToString());
    }

    [Fact]
    public void Close_ClosesTheLogAndRecordsTheUsage()
    {
      string usage = Path.Combine(Registration.GetGartenixToolboxPath(), "UsageTracking.txt");
      // The usage file may already hold lines from other tests that share HOME, so only the one
      // new line is checked.
      int n = File.Exists(usage) ? File.ReadAllLines(usage).Length : 0;
      _form.Show();
      _form.Close();
      string[] lines = File.ReadAllLines(usage);
      Assert.Equal(n + 1, lines.Length);
      // Record writes date, tool, MAC address and execution count; no conversion ran, so the count
      // is 0.
      Assert.EndsWith(",MIKE11toHEC-RAS," + Get<Registration>("_currentRegistration").MacAddress + ",0", lines[n]);
    }
  
    static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

    /// <summary>
    /// Reads the files as the handlers do after their dialogs; the copies sit in the test folder.
    /// </summary>
    void ReadFiles(string nwk, string xns)
    {
      // A network file the test has already written to the test folder, as the weir test does, is
      // kept rather than overwritten.
      if (!File.Exists(Path.Combine(_dir, nwk)))
        File.Copy(Path.Combine(Data, nwk), Path.Combine(_dir, nwk));
      Get<Log>("_logfile").Open(_dir, nwk, "Log file created by MIKE11toHEC-RAS.exe");
      Get<MIKE11_NWK_file>("_NWKF").Read(_dir, nwk);
      if (xns != null)
      {
        // Ticking the box opens the file dialog, which the timer closes; the sections are then
        // read directly from the data folder.
        ClosingWindows(() => Get<CheckBox>("checkBox_XNS11").Checked = true);
        Get<MIKE11_XNS_raw_file>("_XNS_Raw").Read(Data, xns);
      }
      Call("Enable_button_Execute");
    }

    [Fact]
    public void ReadNetwork_GoodFileEnablesConvertABadOneDoesNot()
    {
      File.WriteAllText(Path.Combine(_dir, "bad.nwk11"), "[MIKE_11_Network_editor]\n");
      Get<MIKE11_NWK_file>("_NWKF").Read(_dir, "bad.nwk11");
      Call("Enable_button_Execute");
      Assert.False(Get<Button>("button_Execute").Enabled);
      ReadFiles("sample.nwk11", null);
      Assert.True(Get<Button>("button_Execute").Enabled);
    }

    [Fact]
    public void ReadSections_TickingOpensTheDialogAndConvertWaitsForTheFile()
    {
      ReadFiles("sample.nwk11", null);
      CheckBox box = Get<CheckBox>("checkBox_XNS11");
      // Ticking and then cancelling the dialog logs the cancel and keeps Convert off until a
      // section file is read.
      ClosingWindows(() => box.Checked = true);
      Assert.Contains("Canceled. Input Cross Section xns11 File", Get<Log>("_logfile").ToString());
      Assert.False(Get<Button>("button_Execute").Enabled);
      Get<MIKE11_XNS_raw_file>("_XNS_Raw").Read(Data, "sample_xns.txt");
      Call("Enable_button_Execute");
      Assert.True(Get<Button>("button_Execute").Enabled);
      // A missing file makes Read return before OkRead is set, so Convert turns off again.
      Get<MIKE11_XNS_raw_file>("_XNS_Raw").Read(_dir, "missing.txt");
      Call("Enable_button_Execute");
      Assert.False(Get<Button>("button_Execute").Enabled);
      // Unticking the box alone re-enables Convert, so the checkbox handler re-evaluates the
      // button itself.
      box.Checked = false;
      Assert.True(Get<Button>("button_Execute").Enabled);
    }
  
    /// <summary>
    /// Runs Convert (the trial message box and the log window are closed) and returns the
    /// written file's lines.
    /// </summary>
    string[] Convert(string fileName)
    {
      ClosingWindows(() => Call("button_Execute_Click", null, EventArgs.Empty));
      return File.ReadAllLines(Path.Combine(_dir, fileName));
    }

    /// <summary>
    /// "type RS" of the nodes of a reach, in file order.
    /// </summary>
    static string[] Nodes(string[] lines, string riverReach)
    {
      // The padded reach line must match exactly; if it is absent, i is -1 and the scan starts at
      // the file's first line.
      int i = Array.IndexOf(lines, "River Reach=" + riverReach);
      // Columns 24 to 34 hold node type and station: "Type RM Length L Ch R = 1 ,2.205   ,..."
      // yields "1 2.205" once commas are removed and the ends trimmed.
      return lines.Skip(i + 1).TakeWhile(l => !l.StartsWith("River Reach=") && !l.StartsWith("Pump Station="))
        .Where(l => l.StartsWith("Type RM")).Select(l => l.Substring(24, 11).Replace(",", "").Trim()).ToArray();
    }

    [Fact]
    public void Convert_WritesReachesJunctionsSectionsAndStructuresInTrialMode()
    {
      ReadFiles("sample.nwk11", "sample_xns.txt");
      Get<ComboBox>("comboBox_Units").SelectedIndex = 0;
      string[] g = Convert("sample_nwk11.g99");
      Assert.Equal("Geom Title=sample.nwk11", g[0]);
      // Junction J000 joins MAIN R0 and TRIB1 upstream to MAIN R1 downstream; reach names are
      // padded to 16 characters.
      Assert.Equal(new[] { "Up River,Reach=MAIN            ,R0              ", "Up River,Reach=TRIB1           ,R0              ", "Dn River,Reach=MAIN            ,R1              " },
        g.SkipWhile(l => l != "Junct Name=J000            ").Where(l => l.Contains("River,Reach=")).Take(3));
      Assert.Equal(new[] { "1 2.900", "1 2.205", "3 2.200", "1 2.195", "1 1.500" }, Nodes(g, "MAIN            ,R0              "));
      // The section at the split is copied to the start of the lower piece; trial mode keeps only
      // the first inline structure and drops the sections between the reach ends.
      Assert.Equal(new[] { "1 1.499", "5 0.800", "1 0.500", "2 0.400" }, Nodes(g, "MAIN            ,R1              "));
      Assert.Equal(new[] { "1 0.600", "1 0.400" }, Nodes(g, "TRIB1           ,R0              "));
      Assert.Equal(2, g.Count(l => l.StartsWith("#Sta/Elev= 5 ")));
      Assert.Contains("Pump Station From=MAIN            ,R0              ,2.195   ,                ,0", g);
      string log = Get<Log>("_logfile").ToString();
      Assert.Contains("Software NOT Registered", log);
      Assert.Contains("HEC-RAS file created with warnings.", log);

      // A second conversion does not overwrite the first: the next free name gets the suffix _1.
      Convert("sample_nwk11_1.g99");
    }

    [Fact]
    public void Options_UnitsStationsGapMarkersAndLogChangeTheResult()
    {
      ReadFiles("sample.nwk11", "sample_xns.txt");
      Get<ComboBox>("comboBox_RiverStaUnits").SelectedIndex = 0;
      // A gap of 10 shows as the step from 4921, the end of MAIN R0, to 4911, the start of MAIN
      // R1; the default run steps from 1.500 to 1.499.
      Get<NumericUpDown>("numericUpDown_Gap").Value = 10;
      // Without trimming to markers 1 to 3, the same two sections are written with six points
      // instead of five.
      Get<CheckBox>("checkBox_Markers13").Checked = false;
      // The log then maps each section's branch, topo ID and chainage to a river, reach and
      // station.
      Get<CheckBox>("checkBox_DisplayXs").Checked = true;
      string[] g = Convert("sample_nwk11.g99");
      Assert.Equal(new[] { "1 9514", "1 7234", "3 7218", "1 7201", "1 4921" }, Nodes(g, "MAIN            ,R0              "));
      Assert.Equal("1 4911", Nodes(g, "MAIN            ,R1              ")[0]);
      Assert.Contains("               0               0        1968.504               0", g);
      Assert.Equal(2, g.Count(l => l.StartsWith("#Sta/Elev= 6 ")));
      Assert.Contains(" MAIN, TOPO, 100 -> MAIN, R0, 9514", Get<Log>("_logfile").ToString());
    }
  
    [Fact]
    public void Convert_NetworkOnlyAddsTheBridgeSectionsAndOneLengthFewerThanReachesPerJunction()
    {
      ReadFiles("sample.nwk11", null);
      Get<ComboBox>("comboBox_Units").SelectedIndex = 0;
      string[] g = Convert("sample_nwk11.g99");
      // Without a section file, only the bridge node and the sections 0.005 either side of it
      // remain on MAIN R0.
      Assert.Equal(new[] { "1 2.205", "3 2.200", "1 2.195" }, Nodes(g, "MAIN            ,R0              "));
      // The junction block runs up to the first empty line; three reaches give two Junc L&A lines.
      Assert.Equal(2, g.SkipWhile(l => l != "Junct Name=J000            ").TakeWhile(l => l != "").Count(l => l.StartsWith("Junc L&A=")));
    }

    [Fact]
    public void Convert_WeirFromSectionsOnAReachWithoutSectionsIsWrittenWithoutProfile()
    {
      // The weir moves to TRIB2 at 400 with its attribute line changed, so it takes its profile
      // from a reach without sections.
      string nwk = File.ReadAllText(Path.Combine(Data, "sample.nwk11")).Replace("'MAIN', 2200, 'W1'", "'TRIB2', 400, 'W1'").Replace("Attributes = 0, 0", "Attributes = 1, 0");
      File.WriteAllText(Path.Combine(_dir, "weir_xs.nwk11"), nwk);
      ReadFiles("weir_xs.nwk11", "sample_xns.txt");
      Get<ComboBox>("comboBox_Units").SelectedIndex = 0;
      string[] g = Convert("weir_xs_nwk11.g99");
      // TRIB2 keeps only the structure node, and the log explains the missing profile.
      Assert.Equal(new[] { "5 0.400" }, Nodes(g, "TRIB2           ,R0              "));
      Assert.Contains("no cross section for the weir profile", Get<Log>("_logfile").ToString());
    }
  }
}
