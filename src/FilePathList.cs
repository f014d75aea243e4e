using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace EvnoMex
{
  /// <summary>
  /// The folders used so far, for the path combo boxes.
  /// </summary>
  public class FilePathList
  {
    List<string> _paths = new List<string>();
    /// <summary>Pixel width of the widest entry, for the drop-down.</summary>
    public int maxWidth;

    /// <summary>
    /// Adds the folder once (an empty one is not added) and returns the list.
    /// </summary>
    public string[] updatePathList(string filePath)
    {
      if (!string.IsNullOrEmpty(filePath) && GetIndex(filePath) == -1)
      {
        _paths.Add(filePath);
        maxWidth = Math.Max(maxWidth, TextRenderer.MeasureText(filePath, System.Drawing.SystemFonts.DefaultFont).Width);
      }
      return _paths.ToArray();
    }

    public int GetIndex(string path)
    {
      return _paths.IndexOf(path);
    }
  }
}
