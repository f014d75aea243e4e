using System;

namespace EvnoMex
{
  /// <summary>
  /// Place of a MIKE 11 structure: branch, chainage and ID (label), as read from
  /// `Location` (or the bridge's own keys).
  /// </summary>
  public class MIKE11_Structure
  {
    public string branchName = "";
    public double chainage;
    public string label = "";
  }
}
