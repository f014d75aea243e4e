/*
 * Entry point that runs the converter's main window with visual styles enabled.
 */
using System;
using System.Windows.Forms;

namespace EvnoMex
{
  static class Program
  {
    [STAThread]
    static void Main()
    {
      Application.EnableVisualStyles();
      Application.Run(new FormMIKE11toHECRAS());
    }
  }
}
