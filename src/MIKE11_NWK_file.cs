using System;
using System.Windows.Forms;

namespace EvnoMex
{
  public class MIKE11_NWK_file
  {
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

    public void Read(string path, string fileName) { throw new NotImplementedException(); }
    public void ToArrays(bool okStructures, bool okLinkChannels) { throw new NotImplementedException(); }
  }
}
