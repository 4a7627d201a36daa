using StandIn;
using UnityEngine;
using Xunit;

public class SmokeTests : World
{
    [Fact]
    public void Stage()
    {
        Boot();
        Assert.Equal("Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        EnterStage(120002);
        Assert.True(Save.InGame);
        foreach (var l in Host.Logs) System.Console.WriteLine(l);
    }
}
