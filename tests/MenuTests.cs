using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void LogoPlaysMovieLoadsSplashAndKeepsOneAudioObject()
    {
        Scenes.Register();
        Engine.Start(0);
        Engine.Frame();
        Assert.Contains("movie NewValvaLixLogo.mp4", Engine.Reports);
        Assert.Equal(1, Application.loadedLevel);
        Play.Run(0.1f);
        Assert.Equal("Main Menu", Engine.SceneName);
        Assert.Single(GameObject.FindGameObjectsWithTag("Audio"));
        Assert.Single(Object.FindObjectsOfType<VideoPlay>());
        Assert.Null(GameObject.Find("Video"));
    }
}
