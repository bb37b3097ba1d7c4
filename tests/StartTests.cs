using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheGameStartsAtTheCover()
    {
        Play.Start();
        Play.Do("wait 1");
        Assert.Equal("Cover", Application.loadedLevelName);
        Assert.Equal("1000", Play.Text("CoinsText"));
    }
}
