/*
 * Drives the game with xUnit through Host and the Unity stubs. Each test saves PlayerPrefs, loads
 * a scene, then sends frames, clicks and hits. It then asserts on scene objects, saved values,
 * recorded clips and ad counters. All of that state is static, so tests run one at a time and the
 * constructor resets part of it before each one. PlayerPrefs, Advertisement.shown and
 * Application.quitRequested carry over between tests, so a test sets what it reads or compares
 * against a value it took first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test.
    /// </summary>
    public GameTests()
    {
        Application.sceneLoader = Host.Build;
        Advertisement.isSupported = true;
        Advertisement.isInitialized = false;
        AudioSource.played.Clear();
    }

    /// <summary>
    /// Null when no active object has the Goal tag.
    /// </summary>
    static GameObject Goal => GameObject.FindGameObjectWithTag("Goal");

    static string[] Played => AudioSource.played.Select(c => c.name).ToArray();

    /// <summary>
    /// Per the menu test, a saved lv of 4 shows as label 5, so lv counts from zero and the label
    /// from one.
    /// </summary>
    static void OpenMenu(int lv, int sound = 0)
    {
        PlayerPrefs.SetInt("lv", lv);
        PlayerPrefs.SetInt("sound", sound);
        Application.LoadLevel("StartGame");
    }

    // From the menu to the newest level, the ball moving.
    static void Play(int lv = 0, int sound = 0)
    {
        OpenMenu(lv, sound);
        Host.Menu.VaoGame();
        Host.Frame();
        Host.Player.GetComponent<Rigidbody2D>().velocity = new Vector2(1f, 1f);
    }

    static void AssertStopped()
    {
        Assert.Equal(Vector2.zero, Host.Player.GetComponent<Rigidbody2D>().velocity);
        Assert.False(Host.Player.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void MenuOpensAtTheFurthestLevelWithTheSavedSoundAndInitialisesAds()
    {
        // A saved sound of 123 opens the menu with the SoundOff image and paused music.
        OpenMenu(4, 123);

        Assert.Equal("5", Host.Label);
        Assert.Equal("SoundOff", Host.Menu.imgSound.sprite.name);
        Assert.False(Host.Menu.GetComponent<AudioSource>().isPlaying);
        Assert.True(Advertisement.isInitialized);
    }

    [Fact]
    public void SwitchSoundTogglesTheMenuAndSilencesTheGame()
    {
        OpenMenu(0);
        Host.Menu.SwitchSound();
        // Tuples compare item by item, so one assert checks the sprite, the music and the saved
        // value together: off stores 123 and on stores 0.
        Assert.Equal(("SoundOff", false, 123), (Host.Menu.imgSound.sprite.name, Host.Menu.GetComponent<AudioSource>().isPlaying, PlayerPrefs.GetInt("sound")));
        Host.Menu.SwitchSound();
        Assert.Equal(("SoundOn", true, 0), (Host.Menu.imgSound.sprite.name, Host.Menu.GetComponent<AudioSource>().isPlaying, PlayerPrefs.GetInt("sound")));

        // With sound saved off, the game's sound source is disabled, and neither a gem nor a
        // bounce records a clip.
        Play(0, 123);
        Assert.False(SoundControll.sound.GetComponent<AudioSource>().enabled);
        Host.Touch(Host.Gems[0]);
        Host.Bounce(1);
        Assert.Empty(Played);
    }

    [Fact]
    public void NextAndPrevMoveTheLevelAndStopAtBothEnds()
    {
        OpenMenu(2);
        List<string> labels = new List<string>();
        // SendMessage reaches the methods by name, private ones too. Trace from label 3: next
        // stays at 3, the furthest level; Prev gives 2, then 1, then stays at 1; next gives 2.
        foreach (string step in new[] { "next", "Prev", "Prev", "Prev", "next" })
        {
            Host.Menu.gameObject.SendMessage(step);
            labels.Add(Host.Label);
        }

        Assert.Equal(new[] { "3", "2", "1", "1", "2" }, labels);
    }

    [Fact]
    public void PlayBuildsTheChosenMapWithItsPositionsAndRotations()
    {
        // The label starts at 7. Prev shows 6, and VaoGame saves nowlv 5 and builds Level 6.
        // Positions are checked with no Frame, so the map is already laid out while the scene
        // loads.
        OpenMenu(6);
        Host.Menu.Prev();
        Host.Menu.VaoGame();

        Assert.Equal(5, PlayerPrefs.GetInt("nowlv"));
        Assert.Equal("Level 6", Host.Label);
        Assert.Equal(new Vector3(-4.5f, -1.5f, 0f), Host.Player.transform.position);
        Assert.Equal(new Vector3(3.2f, 1.4f, 0f), Goal.transform.position);
        Assert.Equal(new[] { new Vector3(-0.7f, 1f, 0f), new Vector3(3.2f, -0.6f, 0f), new Vector3(0f, -2f, 0f) }, Host.Gems.Select(g => g.transform.position));
        Quaternion upright = Quaternion.Euler(new Vector3(0f, 0f, 90f));
        // Walls are matched in scene order; Quaternion compares the Euler angles it keeps, here 90
        // degrees about z.
        Assert.Equal(new[] { (new Vector3(-0.7f, 0f, 0f), upright), (new Vector3(3.3f, -1.82f, 0f), upright) },
            GameObject.scene.Where(g => g.name == "wall").Select(g => (g.transform.position, g.transform.rotation)));
    }

    [Fact]
    public void RateOpensTheStorePage()
    {
        // openedURL is not reset between tests; Rate5Star writes it here.
        OpenMenu(0);
        Host.Menu.Rate5Star();

        Assert.Equal("https://play.google.com/store/apps/details?id=com.example.shoottheball", Application.openedURL);
    }

    [Fact]
    public void EscapeLeavesTheGameForTheMenuThenQuits()
    {
        // The constructor leaves quitRequested alone, so it is cleared here.
        Application.quitRequested = false;
        Play();
        // The first Escape returns to the menu without quitting, because the new menu objects miss
        // that frame's key.
        Host.Frame(KeyCode.Escape);
        Assert.NotNull(GameObject.Find("StartGame"));
        Assert.False(Application.quitRequested);

        Host.Frame(KeyCode.Escape);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void DragAimsAwayFromTheMouseAndReleaseShoots()
    {
        Play();
        GameObject line = Host.Player.transform.GetChild(0).gameObject;
        Host.Player.SendMessage("OnMouseDown");
        Host.Frame(mouse: new Vector3(-5f, 1f, 0f));
        Assert.True(line.activeSelf);
        // From the mouse at (-5, 1), the test expects the line to point (1.2, -1, 0), and on
        // release a velocity ten times that, (12, -10).
        Assert.Equal(new Vector3(1.2f, -1f, 0f), line.transform.right);

        Host.Player.SendMessage("OnMouseUp");
        Assert.False(line.activeSelf);
        Assert.Equal(new Vector2(12f, -10f), Host.Player.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void GemHidesPlaysAndOpensTheGoal()
    {
        Play();
        GameObject gem = Host.Gems[0];
        // Touch passes the gem's Collider2D to the player's OnTriggerEnter2D.
        Host.Touch(gem);

        Assert.False(gem.activeSelf);
        Assert.Equal(new[] { "Connected" }, Played);
        Assert.Equal("openGoal", Goal.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void GoalAfterGemsClearsTheLevelThroughTheAdWithAStarForEachGem()
    {
        Play();
        // The counter is read first because it is never reset.
        int shown = Advertisement.shown;
        Host.Touch(Host.Gems[0]);
        Host.Touch(Host.Gems[1]);
        // Two of three gems give two lit stars and the clips Connected, Connected, Star, Star,
        // Hold. The ad stub reports Skipped at once, so the clear panel is up when Touch returns.
        Host.Touch(Goal);

        Assert.True(Goal.GetComponent<Animator>().enabled);
        AssertStopped();
        Assert.Equal(shown + 1, Advertisement.shown);
        Assert.NotNull(GameObject.Find("missionClear"));
        Assert.Equal(new[] { true, true, false }, UIControll.uiControll.star.Select(s => s.gameObject.activeSelf));
        Assert.Equal(new[] { "Connected", "Connected", "Star", "Star", "Hold" }, Played);
    }

    [Fact]
    public void GoalWithoutAGemDoesNothing()
    {
        Play();
        // With no gem taken, the goal changes nothing, and the (1, 1) velocity set by Play stays.
        Host.Touch(Goal);

        Assert.False(Goal.GetComponent<Animator>().enabled);
        Assert.Null(GameObject.Find("missionClear"));
        Assert.Equal(new Vector2(1f, 1f), Host.Player.GetComponent<Rigidbody2D>().velocity);
        Assert.Empty(Played);
    }

    [Fact]
    public void TenthBounceFailsThroughTheAd()
    {
        Play();
        int shown = Advertisement.shown;
        // Each of nine bounces records Collis without failing; the tenth stops the ball, starts
        // the particles and fails through one ad.
        Host.Bounce(9);
        Assert.Null(GameObject.Find("missionFail"));
        Assert.Equal(Enumerable.Repeat("Collis", 9), Played);

        Host.Bounce(1);
        AssertStopped();
        Assert.True(Host.Player.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(shown + 1, Advertisement.shown);
        Assert.NotNull(GameObject.Find("missionFail"));
    }

    [Fact]
    public void WithoutAdsClearAndFailShowTheirPanelsAtOnce()
    {
        // The constructor sets this back, so it does not leak into other tests; both panels show
        // without Show being called.
        Advertisement.isSupported = false;
        Play();
        int shown = Advertisement.shown;
        Host.Touch(Host.Gems[0]);
        Host.Touch(Goal);
        Assert.NotNull(GameObject.Find("missionClear"));

        Host.Bounce(10);
        Assert.NotNull(GameObject.Find("missionFail"));
        Assert.Equal(shown, Advertisement.shown);
    }

    [Fact]
    public void AfterALevelNextUnlocksReplayRepeatsAndMenuReturns()
    {
        Play(0);
        // Going from Level 1 to Level 2 saves lv 1; RePlay keeps Level 2, and the menu then shows
        // label 2.
        creatMap.creat.NextLevel();
        Assert.Equal(("Level 2", 1), (Host.Label, PlayerPrefs.GetInt("lv")));

        creatMap.creat.RePlay();
        Assert.Equal("Level 2", Host.Label);

        creatMap.creat.BackToMenu();
        Assert.NotNull(GameObject.Find("StartGame"));
        Assert.Equal("2", Host.Label);
    }

    [Fact]
    public void NextFromAnOlderLevelOnlyMovesOn()
    {
        OpenMenu(3);
        Host.Menu.Prev();
        Host.Menu.Prev();
        Host.Menu.VaoGame();
        // The menu shows label 4, two Prev give 2, so Level 2 is played. NextLevel shows Level 3,
        // but lv stays 3 because it was already higher.
        creatMap.creat.NextLevel();

        Assert.Equal(("Level 3", 3), (Host.Label, PlayerPrefs.GetInt("lv")));
    }

    [Fact]
    public void SavedLevelsAreClampedToTheMapsAndTheFurthestLevel()
    {
        PlayerPrefs.SetInt("lv", 20);
        PlayerPrefs.SetInt("nowlv", 20);
        // Loads the game scene directly. Saved values of 20 and 20 are clamped to Level 9, and
        // nowlv 5 above lv 2 falls back to Level 3, the furthest level.
        Application.LoadLevel("GamePlay");
        Assert.Equal("Level 9", Host.Label);
        Assert.Equal(new Vector3(3.6f, 0f, 0f), Host.Player.transform.position);

        PlayerPrefs.SetInt("lv", 2);
        PlayerPrefs.SetInt("nowlv", 5);
        Application.LoadLevel("GamePlay");
        Assert.Equal("Level 3", Host.Label);
    }
}
