// Stand-in for the maker's licence library (Registration), which can't be had. It holds what the
// form uses: the tool name, the folder slots, the MAC address and the toolbox folder. Its licence
// check always refuses, so the program runs in its trial mode; nothing turns full functionality on.
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace EvnoMex
{
  public class Registration
  {
    public string[] ToolName;
    public string[] FilePath;
    public string MacAddress = "";
    public bool OkFullFunctionality { get; private set; }

    public Registration(string toolName)
    {
      ToolName = new string[] { toolName };
      try
      {
        NetworkInterface nic = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(ni => ni.GetPhysicalAddress().GetAddressBytes().Length > 0);
        if (nic != null)
          MacAddress = string.Join("-", nic.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2")));
      }
      catch (Exception) { }
    }

    /// <summary>
    /// The tool's own folder under the user's documents, created if missing.
    /// </summary>
    public static string GetGartenixToolboxPath()
    {
      string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "GartenixToolbox");
      Directory.CreateDirectory(path);
      return path;
    }

    /// <summary>
    /// The stand-in's licence check: it refuses, always.
    /// </summary>
    public void VerifyCodeInFile()
    {
      OkFullFunctionality = false;
    }
  }
}
