/*
 * Drives the menu and game scripts through Host, one typed line per player action, then checks
 * canvases, buttons, audio, PlayerPrefs and the scripts' static flags. Each test builds a Host for
 * a level, runs lines through Play or Run, and reads wired objects from the host's objects
 * dictionary by field name. Restart between two Host builds stands for a new run of the game:
 * statics go back to their start values while PlayerPrefs.txt keeps what was saved. Console output
 * is captured so tests can search printed URLs, quits and Debug.Log lines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

// The scripts keep static state and PlayerPrefs: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each job in shared/JOBS.md, driving the scripts through the example's host as a
/// player does, then the rules those jobs rest on.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Replaced by each new Host; when a line loads a level, the same Host rebuilds its scene and
    /// objects, so Get and Shown then see the new level.
    /// </summary>
    Host host;
    /// <summary>
    /// Collects everything printed from the constructor on; RateLinks and KeysZAndX search it.
    /// </summary>
    StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit makes a new instance for every test, so this runs before each one.
    /// </summary>
    public JobTests()
    {
        // Removes PlayerPrefs.txt, so no test sees another test's saved game or settings.
        PlayerPrefs.DeleteAll();
        QualitySettings.SetQualityLevel(0);
        Restart();
        // Set last, so Host's "has no receiver" lines and printed URLs from the test itself land
        // in output.
        Console.SetOut(output);
    }

    // The statics the scripts read, as a new run of the game starts them.
    static void Restart()
    {
        menuScript.QualityLevelNumber = 2;
        SaveStates.GameSavedFirstTime = SaveStates.SaveingGameData = SaveStates.LoadLoadingLevel = false;
        NewGame.NewGameState = false;
        BasementCorridorWHITE.EndAuthors = BasementCorridorWHITE.StartToExitInMainMenue = BasementCorridorWHITE.InDistanse = false;
        // MenuStart sets pause to true itself; clearing it here keeps other tests from starting
        // with the audio paused.
        MapPopUP.MapOnScreen = pauseScript.InPause = AudioListener.pause = false;
        Time.timeScale = 1;
    }

    /// <summary>
    /// Each line runs one frame; the state strings Run returns are dropped, since tests check
    /// objects directly.
    /// </summary>
    void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            host.Run(line);
        }
    }

    /// <summary>
    /// Throws if the name is not wired in the current scene or the object has another type.
    /// </summary>
    T Get<T>(string name) where T : UnityEngine.Object
    {
        return (T)host.objects[name];
    }

    /// <summary>
    /// Only enabled Canvases count, unlike Host.State, which also lists Buttons and active
    /// GameObjects; expected arrays are compared in the dictionary's enumeration order.
    /// </summary>
    string[] Shown()
    {
        return host.objects.Where(pair => pair.Value is Canvas && ((Canvas)pair.Value).enabled).Select(pair => pair.Key).ToArray();
    }

    string[] QualityButtonsLocked()
    {
        // Returns those of the three quality buttons that are not interactable; the tests expect
        // exactly one.
        return new[] { "QualityButtonFAST", "QualityButtonGOOD", "QualityButtonBEST" }.Where(name => !Get<Button>(name).interactable).ToArray();
    }

    /// <summary>
    /// A null clip skips the source checks; otherwise source "AS" must be playing and looping the
    /// named clip at volume 0.6.
    /// </summary>
    void AssertAudio(bool paused, string clip)
    {
        Assert.Equal(paused, AudioListener.pause);
        if (clip != null)
        {
            AudioSource source = Get<AudioSource>("AS");
            Assert.Equal(clip, source.clip.name);
            Assert.True(source.isPlaying && source.loop);
            Assert.Equal(0.6f, source.volume);
        }
    }

    /// <summary>
    /// Written before any Host is built, so a test can check that scene start reads them; the
    /// sensitivity is a float key and quality and toggle are int keys.
    /// </summary>
    void StoreSettings()
    {
        PlayerPrefs.SetFloat("MusicSliderValue", -10);
        PlayerPrefs.SetFloat("SfxSliderValue", -5);
        PlayerPrefs.SetFloat("MouseSensSlider", 3);
        PlayerPrefs.SetInt("QualityLevelNumber", 3);
        PlayerPrefs.SetInt("ToggleInvertY", 1);
    }

    /// <summary>
    /// Matches both StoreSettings and the lines in SettingsKept; X stays off because only Y was
    /// stored as 1.
    /// </summary>
    void AssertSettingsInWidgets()
    {
        Assert.Equal(new[] { -10f, -5f, 3f }, new[] { "MusicSlider", "SfxSlider", "MouseSensSlider" }.Select(name => Get<Slider>(name).value));
        Assert.False(Get<Toggle>("ToggleInvertX").isOn);
        Assert.True(Get<Toggle>("ToggleInvertY").isOn);
        Assert.Equal(3, menuScript.QualityLevelNumber);
    }

    [Fact]
    public void MenuStart()
    {
        // Pause is forced on so the test shows that menu start turns the audio back on.
        StoreSettings();
        AudioListener.pause = true;
        host = new Host(0);
        AssertSettingsInWidgets();
        Assert.Equal(new[] { "startMenu" }, Shown());
        Assert.True(Get<GameObject>("BackgroundPlane1").activeSelf);
        AssertAudio(false, "menue_music1");
    }

    [Theory]
    [InlineData(0)]
    [InlineData(2)]
    public void SettingsKept(int level)
    {
        host = new Host(level);
        // GOOD is quality 3, the value StoreSettings stores, so both paths end in the same
        // settings.
        Play("MusicSlider -10", "SfxSlider -5", "MouseSensSlider 3", "ToggleInvertY 1", "GOOD");
        foreach (int next in new[] { 0, 2 })
        {
            Restart();
            host = new Host(next);
            AssertSettingsInWidgets();
        }
    }

    [Fact]
    public void MenuNavigation()
    {
        host = new Host(0);
        // Each pair is the method sent and the one canvas shown after it; a back step returns from
        // the page entered just before.
        string[][] steps =
        {
            new[] { "EnterSettingsMenu", "settingsMenu" }, new[] { "EnterVolumeMenu", "volumeMenu" },
            new[] { "EnterQualityMenu", "qualityMenu" }, new[] { "EnterControlSettingsMenu", "ControlSettingsMenu" },
            new[] { "BackFromSettingsMenu", "startMenu" }, new[] { "EnterEitMenu", "quitMenu" }, new[] { "BackFromExitMenu", "startMenu" },
            new[] { "EnterRateMenu", "RateMenu" }, new[] { "BackFromRateMenu", "startMenu" },
            new[] { "EnterNewGameWarningMenu", "NewGameWarningMenu" }, new[] { "BackFromNewGameWarningMenu", "startMenu" }
        };
        foreach (string[] step in steps)
        {
            host.Run(step[0]);
            Assert.Equal(new[] { step[1] }, Shown());
        }
    }

    [Theory]
    [InlineData(0)]
    [InlineData(2)]
    public void VolumeSetsTheMixer(int level)
    {
        host = new Host(level);
        // Host sends SetMusicLvl and SetSfxLvl with each number; GetFloat returns false for a name
        // never set, so the Assert.True lines prove the mixer was written.
        Play("MusicSlider -20", "SfxSlider -10");
        float music, sfx;
        Assert.True(Get<AudioMixer>("masterMixer").GetFloat("musicVol", out music));
        Assert.True(Get<AudioMixer>("masterMixer").GetFloat("sfxVol", out sfx));
        Assert.Equal(new[] { -20f, -10f }, new[] { music, sfx });
    }

    [Theory]
    [InlineData(0)]
    [InlineData(2)]
    public void SensitivitySetsMouseLook(int level)
    {
        host = new Host(level);
        host.Run("MouseSensSlider 7");
        // One slider value sets both axes.
        Assert.Equal(new[] { 7f, 7f }, new[] { MouseLook.XSensitivity, MouseLook.YSensitivity });
    }

    // At 2, 3 and 5 the frame marks that level's button; 0, 1 and 4 leave the buttons as they were.
    [Theory]
    [InlineData(0)]
    [InlineData(2)]
    public void QualityLevelsAndTheirButtons(int level)
    {
        // Stored before the build, so the scene starts at quality 2 rather than an absent key.
        PlayerPrefs.SetInt("QualityLevelNumber", 2);
        host = new Host(level);
        // Each step is the method, the level expected in QualitySettings and in PlayerPrefs, and
        // the one locked button; FASTEST (0) follows GOOD, so GOOD's button stays locked.
        string[][] steps =
        {
            new[] { "GOOD", "3", "QualityButtonGOOD" }, new[] { "FASTEST", "0", "QualityButtonGOOD" }, new[] { "FAST", "1", "QualityButtonGOOD" },
            new[] { "FANTASTIC", "5", "QualityButtonBEST" }, new[] { "BEAUTIFUL", "4", "QualityButtonBEST" }, new[] { "SIMPLE", "2", "QualityButtonFAST" }
        };
        foreach (string[] step in steps)
        {
            host.Run(step[0]);
            Assert.Equal(int.Parse(step[1]), QualitySettings.GetQualityLevel());
            Assert.Equal(int.Parse(step[1]), PlayerPrefs.GetInt("QualityLevelNumber"));
            Assert.Equal(new[] { step[2] }, QualityButtonsLocked());
        }
    }

    [Fact]
    public void NewGameWarnsOnlyOverASave()
    {
        host = new Host(0);
        // With no save, the skip goes straight to level 2.
        host.Run("SkipNewGameWarningMenu");
        Assert.Equal(2, Application.loadedLevel);
        // MainMenuBack loads level 1; with a save present the skip stops at the warning canvas
        // instead.
        Play("Save", "MainMenuBack", "SkipNewGameWarningMenu");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(new[] { "NewGameWarningMenu" }, Shown());
        host.Run("StartNewGame");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void ContinueOnlyWithASaveAlsoAfterARestart()
    {
        host = new Host(0);
        Assert.False(Get<Button>("continueButton").interactable);
        Play("SkipNewGameWarningMenu", "Save");
        // Restart clears GameSavedFirstTime, so the interactable button shows SaveStates.Awake
        // read it back from PlayerPrefs.
        Restart();
        host = new Host(0);
        Assert.True(Get<Button>("continueButton").interactable);
        host.Run("LoadGame");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void CreditsAndBack()
    {
        host = new Host(0);
        host.Run("EnterAuthorsMenu");
        Assert.Equal(new[] { "authorsMenu" }, Shown());
        // The credits swap the background planes, and the back step swaps them again.
        Assert.Equal(new[] { false, true }, new[] { "BackgroundPlane1", "BackgroundPlane2" }.Select(name => Get<GameObject>(name).activeSelf));
        AssertAudio(false, "menue_music2");
        host.Run("BackFromAuthorsMenu");
        Assert.Equal(new[] { "startMenu" }, Shown());
        Assert.Equal(new[] { true, false }, new[] { "BackgroundPlane1", "BackgroundPlane2" }.Select(name => Get<GameObject>(name).activeSelf));
        AssertAudio(false, "menue_music1");
    }

    [Fact]
    public void RateLinks()
    {
        host = new Host(0);
        Play("EnterRateMenu", "SendEmail");
        Assert.Equal(new[] { "startMenu" }, Shown());
        // Single fails unless exactly one mail line was printed; spaces in it must be encoded as
        // %20, never + or left raw.
        string mail = output.ToString().Split('\n').Single(line => line.StartsWith("OpenURL mailto:support@studio.example?subject="));
        Assert.Contains("%20", mail);
        Assert.DoesNotContain("+", mail);
        Assert.DoesNotContain(" ", mail.Substring("OpenURL ".Length).Trim());
        Play("EnterRateMenu", "OpenGameInAppStore");
        Assert.Equal(new[] { "startMenu" }, Shown());
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", output.ToString());
    }

    [Fact]
    public void ExitQuits()
    {
        bool quit = false;
        Action onQuit = () => quit = true;
        // Application.quitting is static; the handler is removed after the run so it does not
        // outlive this test.
        Application.quitting += onQuit;
        host = new Host(0);
        host.Run("ExitGame");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void KeyQReloadsLevelZero()
    {
        // Any level but 2 builds the main menu scripts, so Q is tested from level 1.
        host = new Host(1);
        host.Run("key Q");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void GameStart()
    {
        StoreSettings();
        // Both start values are set wrong on purpose, so the asserts show game start resets them.
        BasementCorridorWHITE.StartToExitInMainMenue = true;
        Time.timeScale = 0;
        host = new Host(2);
        AssertSettingsInWidgets();
        Assert.Equal(new[] { 3f, 3f }, new[] { MouseLook.XSensitivity, MouseLook.YSensitivity });
        Assert.Equal(new[] { "controlMenu" }, Shown());
        Assert.Equal(1, Time.timeScale);
        Assert.False(BasementCorridorWHITE.StartToExitInMainMenue);
        // CUTwall_moving is the only wired GameObject that Host gives an Animation.
        Assert.Equal("StearsCrush", Get<GameObject>("CUTwall_moving").GetComponent<Animation>().playing);
    }

    [Fact]
    public void PauseAndResume()
    {
        host = new Host(2);
        host.Run("paused");
        Assert.Equal(new[] { "pauseMenu", "backgroundCanvas" }, Shown());
        Assert.Equal(0, Time.timeScale);
        Assert.False(Get<Button>("pause").enabled);
        AssertAudio(true, null);
        host.Run("Resume");
        Assert.Equal(new[] { "controlMenu" }, Shown());
        Assert.Equal(1, Time.timeScale);
        Assert.True(Get<Button>("pause").enabled);
        AssertAudio(false, null);
    }

    [Fact]
    public void PauseSettingsKeepTheGameFrozen()
    {
        host = new Host(2);
        host.Run("paused");
        // Every page returns through BackFromSettingsMenu, and each return must land on the pause
        // menu with time still frozen.
        foreach (string[] page in new[] { new[] { "Settings", "settingsMenu" }, new[] { "Volume", "volumeMenu" }, new[] { "Quality", "qualityMenu" }, new[] { "ControlSettings", "ControlSettingsMenu" } })
        {
            host.Run("Enter" + page[0] + "Menu");
            Assert.Equal(new[] { page[1], "backgroundCanvas" }, Shown());
            host.Run("BackFromSettingsMenu");
            Assert.Equal(new[] { "pauseMenu", "backgroundCanvas" }, Shown());
            Assert.True(Time.timeScale == 0 && pauseScript.InPause);
        }
    }

    [Fact]
    public void SaveOffersContinue()
    {
        host = new Host(2);
        Play("paused", "Save");
        Assert.Equal(2, PlayerPrefs.GetInt("SavedLevel"));
        host.Run("Resume");
        // After Resume and after MainMenuBack the button comes from a rebuilt scene, so the flag
        // survived both.
        Assert.True(Get<Button>("continueButton").interactable);
        host.Run("MainMenuBack");
        Assert.True(Get<Button>("continueButton").interactable);
    }

    [Fact]
    public void LoadLoadsTheSavedLevel()
    {
        host = new Host(2);
        // Save runs in its own frame before the pause; Load then rebuilds the scene, and only the
        // controlMenu shown proves the pause ended.
        Play("Save", "paused");
        GameObject before = host.scene;
        host.Run("Load");
        Assert.NotSame(before, host.scene);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(new[] { "controlMenu" }, Shown());
    }

    [Fact]
    public void BackToTheMainMenu()
    {
        host = new Host(2);
        Play("paused", "EnterEitMenu");
        // In the game the exit page is the mainMenuBack canvas, not the menu's quitMenu.
        Assert.Equal(new[] { "mainMenuBack", "backgroundCanvas" }, Shown());
        host.Run("BackFromExitMenu");
        Assert.Equal(new[] { "pauseMenu", "backgroundCanvas" }, Shown());
        Play("EnterEitMenu", "MainMenuBack");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(new[] { "startMenu" }, Shown());
    }

    // The map keeps its own pause: a resume from the pause menu brings neither the HUD nor the audio.
    [Fact]
    public void MapKeepsItsOwnPause()
    {
        host = new Host(2);
        host.Run("EnterMap");
        Assert.Equal(new[] { "mapMenu" }, Shown());
        AssertAudio(true, null);
        // The map stays shown and the audio paused through a full pause and resume.
        Play("paused", "Resume");
        Assert.Equal(new[] { "mapMenu" }, Shown());
        AssertAudio(true, null);
        host.Run("BackFromMap");
        Assert.Equal(new[] { "controlMenu" }, Shown());
        AssertAudio(false, null);
    }

    [Fact]
    public void EndingOpensTheCreditsOnce()
    {
        host = new Host(2);
        // Host sends the trigger with a null collider; Update then loads level 1 in the same
        // frame, and the rebuilt menu opens on the credits.
        host.Run("OnTriggerEnter");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(new[] { "authorsMenu" }, Shown());
        AssertAudio(false, "menue_music2");
        Play("BackFromAuthorsMenu", "EnterVolumeMenu", "BackFromSettingsMenu");
        Assert.Equal(new[] { "startMenu" }, Shown());
        // A new game from the menu, then a second trigger, opens the credits again.
        host.Run("SkipNewGameWarningMenu");
        host.Run("OnTriggerEnter");
        Assert.Equal(new[] { "authorsMenu" }, Shown());
    }

    [Fact]
    public void KeysZAndX()
    {
        host = new Host(2);
        host.Run("key Z");
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        // X is checked only through its printed Debug.Log line.
        host.Run("key X");
        Assert.Contains("Debug.Log 1", output.ToString());
    }

    // With nothing stored the menu writes quality 2 and the frame stores sensitivity 4; FASTEST's
    // stored 0 is kept by the next menu start and by the game.
    [Fact]
    public void StoredZeroes()
    {
        host = new Host(0);
        Assert.Equal(2, PlayerPrefs.GetInt("QualityLevelNumber"));
        Assert.Equal(4, PlayerPrefs.GetFloat("MouseSensSlider"));
        // GetInt returns 0 for an absent key as well, so these restarts show a stored 0 is kept
        // rather than replaced by a default.
        host.Run("FASTEST");
        foreach (int next in new[] { 0, 2 })
        {
            Restart();
            host = new Host(next);
            Assert.Equal(0, menuScript.QualityLevelNumber);
        }
    }
}
