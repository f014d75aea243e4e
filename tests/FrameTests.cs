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
      list.updatePathList("");
      list.updatePathList("b");
      Assert.Equal(new[] { "a", "b" }, list.updatePathList("a"));
      Assert.Equal(1, list.GetIndex("b"));
      Assert.Equal(-1, list.GetIndex("c"));
    }
  }
}
