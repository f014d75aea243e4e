using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace EvnoMex
{
  /// <summary>
  /// The run's log. Text written while no file is open stays in the object only; Open starts the
  /// log file and writes the header and that text to it.
  /// </summary>
  public class Log
  {
    StringBuilder _text = new StringBuilder();
    StreamWriter _sw;
    public string FileName = "";

    public void Write(string s)
    {
      _text.Append(s);
      if (_sw != null)
        _sw.Write(s);
    }
    public void WriteLine(string s)
    {
      Write(s + Environment.NewLine);
    }

    /// <summary>
    /// Starts the log file `fileName`.log beside the network file; a log file already open is
    /// closed first.
    /// </summary>
    public void Open(string path, string fileName, string header)
    {
      Close(false);
      string pending = _text.ToString();
      _text.Clear();
      try
      {
        FileName = Path.Combine(path, Path.GetFileNameWithoutExtension(fileName) + ".log");
        _sw = new StreamWriter(FileName, false);
      }
      catch (Exception ex)
      {
        _sw = null;
        pending += "Log file not opened: " + ex.Message + Environment.NewLine;
      }
      WriteLine(header);
      WriteLine(DateTime.Now.ToString());
      Write(pending);
    }

    public void Flush()
    {
      if (_sw != null)
        _sw.Flush();
    }

    /// <summary>
    /// Shows the log text in a read-only window of its own.
    /// </summary>
    public void Display()
    {
      Flush();
      Form form = new Form();
      form.Text = (FileName.Length > 0) ? FileName : "Log";
      form.ClientSize = new System.Drawing.Size(700, 450);
      TextBox textBox = new TextBox();
      textBox.Multiline = true;
      textBox.ReadOnly = true;
      textBox.ScrollBars = ScrollBars.Both;
      textBox.WordWrap = false;
      textBox.Dock = DockStyle.Fill;
      textBox.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F);
      textBox.Text = _text.ToString();
      form.Controls.Add(textBox);
      form.Show();
    }

    public void Close(bool okDisplay)
    {
      if (_sw != null)
      {
        _sw.Close();
        _sw = null;
      }
      if (okDisplay)
        Display();
    }

    public override string ToString()
    {
      return _text.ToString();
    }
  }
}
