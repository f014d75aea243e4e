using System;
using System.IO;

namespace EvnoMex
{
  /// <summary>
  /// Counts the conversions of a session and appends them to the usage file in the given folder.
  /// </summary>
  public class UsageTracking
  {
    public int nExecutions;
    string _macAddress, _toolName, _folder;

    public UsageTracking(string macAddress, string toolName, string folder)
    {
      _macAddress = macAddress;
      _toolName = toolName;
      _folder = folder;
    }

    /// <summary>
    /// Appends one line: date, tool, MAC address, executions.
    /// </summary>
    public void Record()
    {
      try
      {
        File.AppendAllText(Path.Combine(_folder, "UsageTracking.txt"),
          DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "," + _toolName + "," + _macAddress + "," + nExecutions + Environment.NewLine);
      }
      catch (Exception) { }
    }
  }
}
