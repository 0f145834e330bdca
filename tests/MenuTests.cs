/*
 * Drives the menu scenes the way a player would, through the Play helper, which registers the
 * scenes, starts a level by index and then steps frames, clicks, pointer moves and key presses.
 * Most tests begin with Play.Menu, which starts level 0 and runs 0.1 s of frames so the main menu
 * is up. Assertions read Engine.Reports, the current scene name, objects found by name or tag, and
 * GlobalData fields that carry over from one level load to the next.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// GameObject.Find only returns active objects, so this tells which menu is showing, not just
    /// which one exists.
    /// </summary>
    static bool Shows(string name) { return GameObject.Find(name) != null; }

    [Fact]
    public void LogoPlaysMovieLoadsSplashAndKeepsOneAudioObject()
    {
        Scenes.Register();
        // Level 0 needs a single frame to report its movie and move on to level 1.
        Engine.Start(0);
        Engine.Frame();
        Assert.Contains("movie NewValvaLixLogo.mp4", Engine.Reports);
        Assert.Equal(1, Application.loadedLevel);
        // After 0.1 s more, the splash has loaded Main Menu and exactly one Audio-tagged object
        // and one VideoPlay remain.
        Play.Run(0.1f);
        Assert.Equal("Main Menu", Engine.SceneName);
        Assert.Single(GameObject.FindGameObjectsWithTag("Audio"));
        Assert.Single(Object.FindObjectsOfType<VideoPlay>());
        Assert.False(Shows("Video"));
    }

    [Fact]
    public void SplashLoadsMainMenuOnItsFirstFrame()
    {
        Scenes.Register();
        // Starting at index 1 skips the logo, so only the splash's own first frame is tested.
        Engine.Start(1);
        Engine.Frame();
        Assert.Equal("Main Menu", Engine.SceneName);
    }

    [Fact]
    public void GlobalDataSurvivesLoadsAndCountsDownInputBlock()
    {
        Play.Menu();
        GlobalData data = GlobalData.GetGlobalData();
        // The expected offset scales 0.2 by the 1920 by 1080 aspect ratio, about 0.3556 to four
        // places.
        Assert.Equal(0.2f * 1920 / 1080, data.m_fResolutionAdjustedOffset, 4);
        data.m_fAllowInputTimer = 0.5f;
        // 0.2 s of frames takes 0.5 down to 0.3, so the timer falls by frame time.
        Play.Run(0.2f);
        Assert.Equal(0.3f, data.m_fAllowInputTimer, 3);

        Application.LoadLevel("Main Menu");
        Play.Run(0.1f);
        // The same instance survives the reload and only one GlobalData component is found, while
        // two objects carry the name.
        Assert.Same(data, GlobalData.GetGlobalData());
        Assert.Single(Object.FindObjectsOfType<GlobalData>());
        Assert.Equal(2, Engine.Objects.Count(g => g.name == "Global Data"));
    }

    [Fact]
    public void TitleMusicResumesFromSavedPositionAndWrapsBeforeTheEnd()
    {
        Play.Menu();
        GlobalData data = GlobalData.GetGlobalData();
        // The saved position is set before the load, so the new Title Music starts at 20 and both
        // values sit in 20 to 20.2 after 0.1 s.
        data.m_fTitleMusicPosition = 20;
        Application.LoadLevel("Main Menu");
        Play.Run(0.1f);
        AudioSource music = Play.Find("Title Music").audio;
        Assert.True(music.isPlaying && music.loop);
        Assert.InRange(music.time, 20, 20.2f);
        Assert.InRange(data.m_fTitleMusicPosition, 20, 20.2f);

        // 57.99 plus 0.1 s of frames passes the wrap point, so the saved position and the music
        // time both restart near zero.
        data.m_fTitleMusicPosition = 57.99f;
        Play.Run(0.1f);
        Assert.InRange(data.m_fTitleMusicPosition, 0, 0.1f);
        Assert.InRange(music.time, 0, 0.1f);
    }

    [Fact]
    public void GradeButtonSetsGradeAndMarksOnlyItself()
    {
        Play.Menu();
        Play.Click("Grade 2");
        // Both the Play_Button and GlobalData receive the grade, and choosing another grade lights
        // only that one and clears the former's selected flag.
        Assert.Equal(2, Object.FindObjectOfType<Play_Button>().m_nGrade);
        Assert.Equal("Grade 2 lit", Play.Texture("Grade 2"));
        Play.Click("Grade 4");
        Assert.Equal(4, GlobalData.GetGlobalData().m_nGrade);
        Assert.Equal("Grade 4 lit", Play.Texture("Grade 4"));
        Assert.Equal("Grade 2", Play.Texture("Grade 2"));
        Assert.False(Play.Find("Grade 2").GetComponent<Grade_Selection_Button>().selected);
    }

    [Fact]
    public void PlayNeedsAGradeAndWaitsForItsSoundWithTransitionsLocked()
    {
        Play.Menu();
        // With no grade chosen, Play does nothing even after a full second.
        Play.Click("Play", 1);
        Assert.Equal("Main Menu", Engine.SceneName);

        Play.Click("Grade 3");
        Play.Click("Play");
        // Once Play is pressed, transitions are locked, so How To Play is ignored until the click
        // sound ends and Game Scene loads.
        Assert.False(GlobalData.GetGlobalData().m_bCanTransition);
        Play.Click("How To Play");
        Assert.False(Shows("How To Play Menu"));
        Assert.Equal("Main Menu", Engine.SceneName);
        Play.Run(0.3f);
        Assert.Equal("Game Scene", Engine.SceneName);
    }

    [Fact]
    public void TransitionAndChoiceButtonsSwapMenus()
    {
        Play.Menu();
        Assert.False(Shows("How To Play Menu"));
        Play.Click("How To Play");
        Assert.True(Shows("How To Play Menu"));
        Assert.False(Shows("Main Menu"));

        // Restarting returns to the main menu so the Options check does not start from How To
        // Play.
        Play.Menu();
        Play.Click("Options");
        Assert.True(Shows("Options Menu"));
        Assert.False(Shows("Main Menu"));
    }

    [Fact]
    public void ButtonsGiveFeedbackAndManagerRunsActionAfterItsSound()
    {
        Play.Menu();
        Play.Click("Play");
        GameObject play = Play.Find("Play");
        Assert.Equal("Play lit", play.guiTexture.texture.name);
        Assert.True(play.audio.isPlaying);
        Assert.Equal("click", play.audio.clip.name);
        // The pressed scale of 1.2 is back to 1 after 0.3 s.
        Assert.Equal(1.2f, play.transform.localScale.x);
        Play.Run(0.3f);
        Assert.Equal(1, play.transform.localScale.x);

        Play.Click("Options");
        Play.Click("Mute");
        GameObject mute = Play.Find("Mute");
        Assert.Equal("click", mute.audio.clip.name);
        // Mute's action waits for its click sound: volume is still 1 right after the click and 0
        // after 0.3 s.
        Assert.Equal(1, AudioListener.volume);
        Play.Run(0.3f);
        Assert.Equal(0, AudioListener.volume);
        // Pointing at another button plays the leave clip on Mute.
        Play.Point("Back");
        Assert.Equal("leave", mute.audio.clip.name);

        Play.Point("Store");
        GameObject store = Play.Find("Store");
        Assert.Equal("Store lit", store.guiTexture.texture.name);
        Assert.Equal("hover", store.audio.clip.name);
        Play.Click(store);
        // Store's open report appears only after its sound, and exactly once.
        Assert.DoesNotContain(Engine.Reports, r => r.StartsWith("open"));
        Play.Run(0.3f);
        Assert.Single(Engine.Reports, r => r.StartsWith("open"));

        ButtonManager manager = Object.FindObjectOfType<ButtonManager>();
        // AllowInput(false, true) hides the manager's and Mute's textures and blocks clicks;
        // calling it with true restores both and Back works again.
        manager.AllowInput(false, true);
        Assert.False(manager.guiTexture.enabled || mute.guiTexture.enabled);
        Play.Click("Store", 1);
        Assert.Single(Engine.Reports, r => r.StartsWith("open"));
        manager.AllowInput(true, true);
        Assert.True(manager.guiTexture.enabled && mute.guiTexture.enabled);
        Play.Click("Back", 1);
        Assert.True(Shows("Main Menu"));
        Assert.False(Shows("Options Menu"));
    }

    [Fact]
    public void MuteTogglesListenerAndIconFollowsSavedState()
    {
        Play.Menu();
        Play.Click("Options");
        // Waiting 0.5 s lets the action run; the sound off icon then survives hovering elsewhere
        // and a reload, and a second click restores volume 1.
        Play.Click("Mute", 0.5f);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("sound off", Play.Texture("Mute"));
        Play.Point("Store");
        Assert.Equal("sound off", Play.Texture("Mute"));

        Application.LoadLevel("Main Menu");
        Play.Run(0.1f);
        Play.Click("Options");
        Assert.Equal("sound off", Play.Texture("Mute"));
        Play.Click("Mute", 0.5f);
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("sound on", Play.Texture("Mute"));
    }

    [Fact]
    public void ExitQuitsAfterItsSoundOrOnEscape()
    {
        Play.Menu();
        Play.Click("Exit");
        Assert.False(Engine.HasQuit);
        // Exit quits only after 0.3 s, once its sound is done.
        Play.Run(0.3f);
        Assert.True(Engine.HasQuit);

        Play.Menu();
        // Escape reports a quit within one frame, with no sound wait.
        Play.Key(KeyCode.Escape);
        Assert.Contains("quit", Engine.Reports);
    }

    [Fact]
    public void StoreLinkOpensTheStorePage()
    {
        Play.Menu();
        Play.Click("Options");
        // Waiting 0.5 s lets Store's delayed action report the opened page.
        Play.Click("Store", 0.5f);
        Assert.Contains(Engine.Reports, r => r.StartsWith("open https://"));
    }

    [Fact]
    public void HowToPlayStepsThroughSlidesAndLeavesPastEitherEnd()
    {
        Play.Menu();
        Play.Click("How To Play");
        Assert.Equal("slide 1", Play.Texture("Slide"));
        Play.Click("Next");
        Assert.Equal("slide 2", Play.Texture("Slide"));
        Play.Click("Previous");
        Assert.Equal("slide 1", Play.Texture("Slide"));
        // Previous on the first slide leaves to Main Menu, and Next on slide 3 leaves too.
        Play.Click("Previous");
        Assert.False(Shows("How To Play Menu"));
        Assert.True(Shows("Main Menu"));

        Play.Click("How To Play");
        Play.Click("Next");
        Play.Click("Next");
        Assert.Equal("slide 3", Play.Texture("Slide"));
        Play.Click("Next");
        Assert.False(Shows("How To Play Menu"));
    }

    [Fact]
    public void CreditsScrollAndWrapAndNamesShowTheirMember()
    {
        Play.Menu();
        Play.Click("Credits");
        Transform roll = Play.Find("Credits Roll").transform;
        float y = roll.position.y;
        // The roll rises 0.1 per second, so one second adds 0.1 to y.
        Play.Run(1);
        Assert.Equal(y + 0.1f, roll.position.y, 3);
        // Placed near 2, the roll wraps below -0.9 within 0.1 s.
        roll.position = new Vector3(0.825f, 1.999f, 0);
        Play.Run(0.1f);
        Assert.True(roll.position.y < -0.9f);

        // Pointing at a name shows that member's photo, and pointing at the next hides the first.
        Play.Point("Ann");
        Assert.True(Shows("Ann Photo"));
        Play.Point("Ben");
        Assert.False(Shows("Ann Photo"));
        Assert.True(Shows("Ben Photo"));
    }

    [Fact]
    public void TitleFliesCrossFromBothSidesWithNoGameManager()
    {
        Play.Menu();
        // After 8 s there are flies facing both ways by x scale, and the menu has no GameManager.
        Play.Run(8);
        BasicFly[] flies = Object.FindObjectsOfType<BasicFly>();
        Assert.Contains(flies, f => f.transform.localScale.x < 0);
        Assert.Contains(flies, f => f.transform.localScale.x > 0);
        Assert.Null(Object.FindObjectOfType<GameManager>());
    }
}
