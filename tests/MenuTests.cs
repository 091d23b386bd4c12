using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void LaunchGoesFromLogoToMainMenuWithTenHeartsAndMusic()
    {
        Launch();
        Assert.Equal(new[] { "scene: Logo", "scene: MainMenu" }, Engine.Log.FindAll(l => l.StartsWith("scene")));
        Assert.Equal("10", TextOf("HeartValue"));
        Assert.Equal("0", TextOf("DiaValue"));
        Assert.Equal("0", TextOf("BestScore"));
        Assert.True(Shown("SoundOn"));
        var music = MainMenuBGMControll.Instance.audioSource;
        Assert.True(music.isPlaying);
        Assert.Equal("bgm_mainmenu", music.clip.name);
    }
}
