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
    /// Runs the handler while a timer hands every other open window (message box, dialog, log) to
    /// `seen` and closes it.
    /// </summary>
    void CallClosingWindows(string name, Action<Form> seen, params object[] args)
    {
      Timer timer = new Timer { Interval = 200 };
      timer.Tick += (s, e) =>
      {
        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != _form).ToArray())
        {
          seen?.Invoke(f);
          f.Close();
        }
      };
      timer.Start();
      try { Call(name, args); }
      finally { timer.Stop(); }
    }

    [Fact]
    public void Start_OpensTheMainWindowInTrialMode()
    {
      Assert.Equal("Convert MIKE11 files into a HEC-RAS geometry file", _form.Text);
      Assert.Equal(new[] { "MIKE11 Files", "Options" }, Get<TabControl>("tabControl1").TabPages.Cast<TabPage>().Select(p => p.Text));
      Assert.False(Get<Button>("button_Execute").Enabled);
      Assert.False(Get<Registration>("_currentRegistration").OkFullFunctionality);
      string toolbox = Registration.GetGartenixToolboxPath();
      Assert.StartsWith(_home, toolbox);
      Assert.Equal(toolbox, Get<ComboBox>("comboBox_NWK11Path").SelectedItem);
    }

    [Fact]
    public void About_ShowsToolVersionMacAndLicenceState()
    {
      string text = "";
      CallClosingWindows("licenseToolStripMenuItem_Click", f => text = string.Join("\n", f.Controls.Cast<Control>().Select(c => c.Text)), null, EventArgs.Empty);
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
      Call("updateComboBox_Path", a, 0);
      Call("updateComboBox_Path", b, 1);
      typeof(FormMIKE11toHECRAS).GetField("_okChanging", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_form, false);
      ComboBox nwk = Get<ComboBox>("comboBox_NWK11Path"), xns = Get<ComboBox>("comboBox_XNS11Path");
      Assert.Equal(3, nwk.Items.Count);
      Assert.Equal(nwk.Items.Cast<string>(), xns.Items.Cast<string>());
      Assert.Equal(a, nwk.SelectedItem);
      Assert.Equal(b, xns.SelectedItem);

      CallClosingWindows("comboBox_NWK11Path_SelectedIndexChanged", null, null, EventArgs.Empty);
      Assert.Equal("", Get<TextBox>("textBox_NWK11Name").Text);
      Assert.Equal(a, Get<OpenFileDialog>("openFileDialog_NWK11File").InitialDirectory);
      Assert.Contains("Canceled. Input Network nwk11 File file not read.", Get<Log>("_logfile").ToString());
    }

    [Fact]
    public void Close_ClosesTheLogAndRecordsTheUsage()
    {
      string usage = Path.Combine(Registration.GetGartenixToolboxPath(), "UsageTracking.txt");
      int n = File.Exists(usage) ? File.ReadAllLines(usage).Length : 0;
      _form.Show();
      _form.Close();
      string[] lines = File.ReadAllLines(usage);
      Assert.Equal(n + 1, lines.Length);
      Assert.EndsWith(",MIKE11toHEC-RAS," + Get<Registration>("_currentRegistration").MacAddress + ",0", lines[n]);
    }
  }
}
