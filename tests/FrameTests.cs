/*
 * Unit tests of the recent folder list and of the log's buffering.
 */
using System;
using System.IO;
using Xunit;

namespace EvnoMex.Tests
{
  public class FrameTests
  {
    [Fact]
    public void FilePathList_AddsEachFolderOnceInOrder()
    {
      FilePathList list = new FilePathList();
      list.updatePathList("a");
      // An empty path is ignored and a repeated one is not added again; each call returns the
      // list.
      list.updatePathList("");
      list.updatePathList("b");
      Assert.Equal(new[] { "a", "b" }, list.updatePathList("a"));
      Assert.Equal(1, list.GetIndex("b"));
      Assert.Equal(-1, list.GetIndex("c"));
    }
  
    [Fact]
    public void Log_KeepsTextUntilOpenThenWritesItToTheFile()
    {
      string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(dir);
      Log log = new Log();
      log.WriteLine("before");
      Assert.Empty(Directory.GetFiles(dir));
      // Text written before Open is held, then goes into net.log after the header once the log
      // opens.
      log.Open(dir, "net.nwk11", "header");
      log.Write("after");
      log.Close(false);
      string text = File.ReadAllText(Path.Combine(dir, "net.log"));
      Assert.StartsWith("header", text);
      Assert.Contains("before", text);
      Assert.EndsWith("after", text);
      Directory.Delete(dir, true);
    }
  }
}
