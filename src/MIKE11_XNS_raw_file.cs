using System;
using System.Windows.Forms;

namespace EvnoMex
{
  public class MIKE11_XNS_raw_file
  {
    public bool OkRead;
    public string sMessages = "";
    public ToolStripProgressBar ToolStripProgressBar1;
    public MIKE11_Xsection[] XSa = new MIKE11_Xsection[0];

    public void Read(string path, string fileName) { throw new NotImplementedException(); }
  }
}
