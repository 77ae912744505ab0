/*
 * Drives GameManager and RotateAround the way the example does, on the stub engine, and checks
 * what they leave behind: the skin and volume, the level set up from the saved level number,
 * winning by kills, the panel and menu buttons, and the camera orbit. The constructor wipes
 * PlayerPrefs before each test. Most tests then build a fresh scene and send Awake and Start
 * through Play. Log captures console output so a test can check what the ad and scene stubs print.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        // xUnit makes a new instance for each test, so this clears prefs that an earlier test
        // saved. Time.timeScale is not reset here, so each test that asserts it sets it first.
        PlayerPrefs.DeleteAll();
    }

    // Builds the scene as the example does, and calls Awake and Start as the engine does.
    static GameManager Play(int level)
    {
        PlayerPrefs.SetInt("level", level);
        GameManager game = Program.BuildScene();
        game.gameObject.SendMessage("Awake");
        game.gameObject.SendMessage("Start");
        return game;
    }

    static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // The stub's Debug.Log writes to Console, so swapping the writer captures it. The finally
        // block puts the old writer back even if the action throws.
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    static SkinnedMeshRenderer Renderer(GameManager game)
    {
        return game.crocodileModel.transform.GetChild(0).GetComponent<SkinnedMeshRenderer>();
    }

    [Fact]
    public void AwakeSetsSkinAndMusicAndFreezesTime()
    {
        PlayerPrefs.SetInt("Bike", 3);
        PlayerPrefs.SetFloat("Sounds", 0.5f);
        // Set to 1 first, so the 0 asserted below can only come from Awake or Start.
        Time.timeScale = 1;
        GameManager game = Play(1);
        Assert.Same(game.crocodileMaterials[3], Renderer(game).material);
        Assert.Equal(0.5f, game.bgmusic.volume);
        Assert.Equal(0, Time.timeScale);

        // 6 is one past the last skin index, 5. Only Awake is sent here, and the material
        // BuildScene gave must stay.
        PlayerPrefs.SetInt("Bike", 6);
        game = Program.BuildScene();
        Material kept = Renderer(game).material;
        game.gameObject.SendMessage("Awake");
        Assert.Same(kept, Renderer(game).material);
    }

    [Fact]
    public void StartSetsUpLevelOfPeopleOfVehiclesAndNone()
    {
        GameManager game = Play(2);
        Transform spawn = game.levels[1].transform.GetChild(0);
        Assert.Equal(8, game.target);
        Assert.Equal("Kill 8 person.", game.objectivePanel.transform.GetChild(0).GetComponent<Text>().text);
        Assert.True(game.levels[1].activeSelf);
        // Level 2 uses levels[1], whose spawn point BuildScene put at (20, 0, 5) with a 60 degree
        // turn about y.
        Assert.Equal(spawn.position, game.crocodileModel.transform.position);
        Assert.Equal(spawn.rotation, game.crocodileModel.transform.rotation);

        game = Play(10);
        Assert.Equal(2, game.bikes);
        Assert.True(game.quadBike.activeSelf && game.jetSki.activeSelf && game.levels[9].activeSelf);

        game = Play(11);
        Assert.Equal(0, game.target + game.bikes);
        Assert.False(game.quadBike.activeSelf || game.jetSki.activeSelf);
        Assert.DoesNotContain(game.levels, level => level.activeSelf);
    }

    [Fact]
    public void FourthKillWinsLevelOneOnce()
    {
        GameManager game = Play(1);
        for (int kill = 0; kill < 3; kill++)
        {
            Program.Kill(null);
        }
        Assert.False(game.successPanel.activeSelf);
        Assert.Equal("1", game.killText.text);

        Time.timeScale = 1;
        string log = Log(() =>
        {
            Program.Kill(null);
            // SuccessMethod runs again after the winning kill, yet the log must hold exactly one
            // GP ad warning.
            game.SuccessMethod();
        });
        Assert.True(game.successPanel.activeSelf);
        Assert.Equal(200, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("0", game.killText.text);
        Assert.Single(Regex.Matches(log, "Ad warning asked for: GP"));
    }

    [Fact]
    public void PeopleAloneDoNotWinWhileVehicleStands()
    {
        GameManager game = Play(6);
        for (int kill = 0; kill < 8; kill++)
        {
            Program.Kill(null);
        }
        Assert.False(game.successPanel.activeSelf);

        Program.Kill(game.quadBike);
        Assert.True(game.successPanel.activeSelf);
    }

    [Fact]
    public void TwoKillsInOneFrameBelowZeroAreClampedAndWin()
    {
        GameManager game = Play(5);
        // target reaches 0 without an Update, so the Kill below takes it to -1, and its single
        // Update must clamp it to 0 and still win.
        game.target = 1;
        game.target--;
        Program.Kill(null);
        Assert.True(game.successPanel.activeSelf);
        Assert.Equal(0, game.target);
        Assert.Equal("0", game.killText.text);
    }

    [Fact]
    public void PanelButtonsShowHideAndSetTime()
    {
        GameManager game = Play(1);
        Assert.Contains("SELECTION", Log(game.PauseBtn));
        Assert.Equal(0, Time.timeScale);
        Assert.True(game.pausePanel.activeSelf);

        Assert.Contains("Big banner hidden", Log(game.ResumeBtn));
        Assert.Equal(1, Time.timeScale);
        Assert.False(game.pausePanel.activeSelf);

        // Time is frozen first, so the 1 asserted below shows that SetActiveFalse restarts it.
        Time.timeScale = 0;
        game.SetActiveFalse(game.objectivePanel);
        Assert.False(game.objectivePanel.activeSelf);
        Assert.Equal(1, Time.timeScale);

        game.SetActiveTrue(game.successPanel);
        Assert.True(game.successPanel.activeSelf);
    }

    [Fact]
    public void MenuButtonsLoadScenes()
    {
        GameManager game = Play(3);
        Assert.Contains("Load scene LevelSelection", Log(game.NextLevel));
        Assert.Equal(4, PlayerPrefs.GetInt("level"));
        Assert.Contains("Load scene MainMenu", Log(game.MainMenu));

        // The stub's LoadLevel never sets loadedLevel, so the test sets it, and Restart is
        // expected to load scene 5.
        Application.loadedLevel = 5;
        Assert.Contains("Load scene 5", Log(game.Restart));
    }

    [Fact]
    public void CameraOrbitsUntilResetValue()
    {
        // Start is never sent to the GameManager, so the crocodile stays at the origin and the
        // camera starts at (0, 0, -5).
        RotateAround orbit = Program.OrbitCamera(Program.BuildScene().crocodileModel.transform);
        Time.deltaTime = 0.1f;
        for (int frame = 0; frame < 10; frame++)
        {
            orbit.gameObject.SendMessage("Update");
        }
        // Ten frames of 0.1 make one second. The expected (-5, y, 0) is (0, 0, -5) turned 90
        // degrees about the y axis, checked to three decimals.
        Assert.Equal(-5, orbit.transform.position.x, 3);
        Assert.Equal(0, orbit.transform.position.z, 3);

        RotateAround.Ins_rotateCame.ResetValue();
        orbit.gameObject.SendMessage("Update");
        Assert.Equal(-5, orbit.transform.position.x, 3);
        Assert.Equal(0, orbit.transform.position.z, 3);
    }
}
