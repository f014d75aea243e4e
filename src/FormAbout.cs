/*
 * Shows the About dialog: the constructor fills a single fixed-size label from the registration,
 * and the OK button, also the accept key, closes the dialog with DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace EvnoMex
{
  /// <summary>
  /// The About dialog: tool, description, version, MAC address and licence state.
  /// </summary>
  public class FormAbout : System.Windows.Forms.Form
  {
    private System.Windows.Forms.Label label_About;
    private System.Windows.Forms.Button button_OK;

    public FormAbout(Registration registration, string description)
    {
      // Must run first, because it creates label_About.
      InitializeComponent();
      // Shows ToolName[0] and the executing assembly's version; the licence line depends on
      // OkFullFunctionality alone.
      label_About.Text = registration.ToolName[0] + Environment.NewLine + Environment.NewLine +
                         description + Environment.NewLine + Environment.NewLine +
                         "Version: " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() + Environment.NewLine +
                         "MAC address: " + registration.MacAddress + Environment.NewLine +
                         "License: " + (registration.OkFullFunctionality ? "registered, full functionality" : "NOT registered (trial version)");
    }

    private void InitializeComponent()
    {
      this.label_About = new System.Windows.Forms.Label();
      this.button_OK = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // label_About
      // 
      this.label_About.Location = new System.Drawing.Point(12, 12);
      this.label_About.Name = "label_About";
      this.label_About.Size = new System.Drawing.Size(330, 120);
      this.label_About.TabIndex = 0;
      // 
      // button_OK
      // 
      this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.button_OK.Location = new System.Drawing.Point(267, 140);
      this.button_OK.Name = "button_OK";
      this.button_OK.Size = new System.Drawing.Size(75, 23);
      this.button_OK.TabIndex = 1;
      this.button_OK.Text = "OK";
      // 
      // FormAbout
      // 
      this.AcceptButton = this.button_OK;
      this.ClientSize = new System.Drawing.Size(354, 175);
      this.Controls.Add(this.label_About);
      this.Controls.Add(this.button_OK);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormAbout";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "About";
      this.ResumeLayout(false);
    }
  }
}
