/*
 * Drives the game's scenes end to end through the engine helpers, which load scenes, tap named
 * objects, advance frames or seconds and collide objects, then checks the state they leave behind.
 * Each test starts from the state reset in the constructor, so one test cannot affect the next.
 * Play lifts the share gate for tests about gameplay. Shoot, Hit and Floor must come in that
 * order, because Hit needs a live bullet and Floor ends the step.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;
using static UnityEngine.Engine;

// The engine stand-in's state is static: one test at a time, each from empty PlayerPrefs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Console output is redirected here so tests can search it for sound, link and other printed
    /// messages.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        // The chained assignment sets all four flags to false, so by default the store refuses
        // payment and sign-in and posting fail until a test enables them.
        Store.pays = FB.signsIn = FB.posts = FB.IsLoggedIn = false;
        // PlayerPrefs.DeleteAll does not empty the owned products, so they are cleared here as
        // well.
        Store.owned.Clear();
        Console.SetOut(log);
        // Every test starts with the same pointer position.
        Input.mousePosition = new Vector3(300, 1000, 0);
        Scenes.Register();
    }

    static T Get<T>(string name) => Find(name).GetComponent<T>();
    static bool Shown(string name) => Active().Any(g => g.name == name);
    /// <summary>
    /// Returns null when the animator has not been triggered, which the tests use to show that
    /// nothing was shown.
    /// </summary>
    static string Trigger(string name) => Get<Animator>(name).lastTrigger;
    /// <summary>
    /// Counts only the bullets that currently exist, so a shot that is refused leaves the count at
    /// zero.
    /// </summary>
    static int Bullets => Find<Bullet>().Count;
    /// <summary>
    /// Each pass collides the most recently fired bullet, so at least one bullet must exist or Last
    /// throws.
    /// </summary>
    static void Hit(string name, int times = 1)
    {
        for (int i = 0; i < times; i++)
            Collide(Find<Bullet>().Last().gameObject, Find(name));
    }

    // GameController ends the step in the frame after the bullet is gone.
    static void Floor() { Hit("Floor"); Frame(); }

    // Lifts the share-to-play gate as a player would.
    static void Play()
    {
        // With both flags true, tapping Share succeeds, and the guide then shows its close button
        // instead of the gate.
        FB.signsIn = FB.posts = true;
        Load("Game");
        Tap("Share");
        Tap("Guide Close");
    }

    static void Shoot() => Tap("GameController");

    [Fact]
    public void BackgroundFillsTheCameraAndScrolls()
    {
        Load("Home");
        Transform background = Find("Background").transform;
        // The children alternate around zero in steps of 2, so the tiles are placed above and
        // below the centre.
        Assert.Equal(new float[] { 0, -2, 2, -4, 4, 6 }, Enumerable.Range(0, 6).Select(i => background.GetChild(i).position.y));
        Run(0.65f);
        // A move to -1.95 after 0.65 s works out to 3 units per second.
        Assert.Equal(-1.95, background.position.y, 3);
        Frame();
        Assert.Equal(-0.1, background.position.y, 3);
    }

    [Fact]
    public void LayoutPlacesAtScreenFraction() { Load("Home"); Assert.Equal(-2.5f, Find("Play").transform.position.y); }

    [Fact]
    public void SoundSliderSetsKeepsAndPlaysAtItsVolume()
    {
        Play();
        Assert.Equal(0.5f, Get<SliderController>("Sound Slider").value);
        Hold(new Vector3(350, 400, 0));
        Assert.Equal(1.75f, PlayerPrefs.GetFloat("sound"));
        Load("Game");
        // The stored value of 1.75 reads back as 0.75 on reload, and the sound is later played at
        // that 0.75.
        Assert.Equal(0.75f, Get<SliderController>("Sound Slider").value);
        Assert.Equal(0.5f, Find("Sound Cursor").transform.position.x);
        Shoot();
        Hit("Block 2", 2);
        Assert.Contains("sound Block Die plays at volume 0.75", log.ToString());
    }

    [Fact]
    public void GotoSceneLoadsDirectlyOrThroughTransition()
    {
        Load("Home");
        Tap("Play");
        Assert.Equal("show", Trigger("Transition"));
        Run(0.5f);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Tap("Home");
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
        // An empty scene name must not start the transition.
        Get<GotoScene>("Play").sceneName = "";
        Tap("Play");
        Assert.Null(Trigger("Transition"));
    }

    [Fact]
    public void GuideGatesShotsUntilSharedAndRemembersClosing()
    {
        Load("Game");
        Assert.True(Shown("Share") && GuideController.show);
        Shoot();
        Assert.Equal(0, Bullets);
        FB.signsIn = FB.posts = true;
        Tap("Share");
        // Sharing hides the gate but leaves the guide open until it is closed.
        Assert.True(!Shown("Share") && Shown("Guide Close") && GuideController.show);
        Tap("Guide Close");
        // The constructor cleared PlayerPrefs, so closing the guide is remembered across this
        // reload.
        Load("Game");
        Assert.False(Shown("Guide Close") || GuideController.show);
        Shoot();
        Assert.Equal(1, Bullets);
    }

    [Fact]
    public void ShareRefusedLeavesTheGate()
    {
        Load("Game");
        Tap("Share");
        // The sign-in succeeds but posting still fails, so the gate must stay and the flag stays
        // 0.
        FB.signsIn = true;
        Tap("Share");
        Assert.True(FB.IsLoggedIn && Shown("Share"));
        Assert.Equal(0, PlayerPrefs.GetInt("share to play"));
    }

    [Theory]
    [InlineData("Home", "Ranking", "Ranking Close", "Ranking Panel")]
    [InlineData("Home", "Settings", "Settings Close", "Home Settings")]
    [InlineData("Game", "Setting", "Setting", "Settings Panel")]
    public void PanelsShowAndHide(string scene, string open, string close, string panel)
    {
        Load(scene);
        Tap(open);
        Assert.Equal("show", Trigger(panel));
        Tap(close);
        Assert.Equal("hide", Trigger(panel));
    }

    [Theory]
    [InlineData("Home", "Remove Ads")]
    [InlineData("Game", "Settings Remove Ads")]
    [InlineData("Game", "Level Up Remove Ads")]
    public void RemoveAdsOnlyWhenPaid(string scene, string button)
    {
        Load(scene);
        Tap(button);
        Assert.Equal(0, PlayerPrefs.GetInt("Ads Removed"));
        Store.pays = true;
        Tap(button);
        Assert.Equal(1, PlayerPrefs.GetInt("Ads Removed"));
        Load("Home");
        Frame();
        Assert.False(Shown("Remove Ads"));
        // After the ad button is removed, Rate is moved to the centre by the next frame.
        Assert.Equal(0, Find("Rate").transform.position.x);
    }

    [Theory]
    [InlineData("Settings Restore")]
    [InlineData("Level Up Restore")]
    public void RestoreBringsOwnedProductsBack(string button)
    {
        Store.pays = true;
        Load("Game");
        Tap("Settings Remove Ads");
        Tap("Support");
        // The purchases survive in Store.owned while the saved flags are wiped, so the restore has
        // something to bring back.
        PlayerPrefs.DeleteAll();
        Store.pays = false;
        Load("Game");
        Tap(button);
        Assert.Equal(1, PlayerPrefs.GetInt("Ads Removed"));
        // Restoring also brings back the Support purchase, so the gate is lifted.
        Assert.True(!Shown("Share") && Shown("Guide Close"));
    }

    [Fact]
    public void SupportLiftsTheGateOnlyWhenPaid()
    {
        Load("Game");
        Tap("Support");
        Assert.True(Shown("Share"));
        Store.pays = true;
        Tap("Support");
        Assert.True(!Shown("Share") && Shown("Guide Close"));
    }

    [Fact]
    public void RestartAsksThenReloads()
    {
        Play();
        Tap("Restart");
        Assert.Equal("show", Trigger("Restart Dialog"));
        Tap("Restart No");
        Assert.Equal("hide", Trigger("Restart Dialog"));
        Tap("Setting");
        // With the settings panel open, Restart Yes does nothing.
        Tap("Restart Yes");
        Assert.Null(Trigger("Transition"));
        Tap("Setting");
        GameObject map = Find("MapGenerator");
        Tap("Restart Yes");
        Run(0.5f);
        // The MapGenerator held before the restart must compare equal to null while a new one is
        // shown, so the map was replaced.
        Assert.True(map == null && Shown("MapGenerator"));
        Load("Game"); // the third start asks for a review
        Tap("Restart");
        // The review prompt on this start stops the restart dialog from showing.
        Assert.Null(Trigger("Restart Dialog"));
    }

    [Fact]
    public void ReviewAskedEveryThirdStartUntilAgreed()
    {
        for (int start = 1; start <= 9; start++)
        {
            Load("Game");
            // Refusing at start 3 does not stop the prompts, but agreeing at start 6 means start 9
            // shows nothing.
            Assert.Equal(start == 3 || start == 6, Shown("Review Yes") && ReviewController.show);
            if (start == 3)
                Tap("Review No");
            if (start == 6)
                Tap("Review Yes");
            Assert.False(Shown("Review Yes") || ReviewController.show);
        }
        Assert.Contains("link opened: " + ReviewController.appLink, log.ToString());
    }

    [Fact]
    public void ShotHitsBlocksThenEndsTheStep()
    {
        Play();
        Shoot();
        // A second shot while a bullet is still flying is ignored.
        Shoot();
        Assert.Equal(1, Bullets);
        Assert.Equal(new Vector2(0, 10), Find<Bullet>()[0].GetComponent<Rigidbody2D>().velocity);
        Hit("Block 2");
        Assert.Equal("1", Get<TextMesh>("Block 2 HP").text);
        Hit("Block 2");
        Run(1.1f);
        Assert.False(Shown("Block 2"));
        Floor();
        // Once the floor is hit the step ends, and shots are refused until stepEnd returns to 0
        // about a second later.
        Assert.Equal(4, MapGenerator.stepEnd);
        Shoot();
        Assert.Equal(0, Bullets);
        Run(1.1f);
        Assert.Equal(0, MapGenerator.stepEnd);
        Shoot();
        Assert.Equal(1, Bullets);
    }

    [Fact]
    public void DestroyerHealsAndDiesInItsColour()
    {
        Play();
        var destroyer = Get<Destroyer>("Destroyer");
        Assert.Equal(24, destroyer.hp);
        Shoot();
        Floor();
        // Ending a step heals the Destroyer by 2, from 24 to 26, so it then takes 26 hits to
        // destroy.
        Assert.Equal(26, destroyer.hp);
        Assert.Equal("+2", Get<TextMesh>("Healing Text").text);
        Run(1.1f);
        Shoot();
        Hit("Destroyer", 26);
        Transform death = Find("Second Death(Clone)").transform;
        Assert.Equal(destroyer.transform, death.parent);
        Assert.Equal(new Color(1, 0, 0), death.GetChild(0).GetComponent<SpriteRenderer>().color);
        Assert.Equal("hide", Trigger("Destroyer Effect"));
    }

    [Fact]
    public void EndlessMinionGrowsAndFiresWhenItDies()
    {
        Play();
        var minion = Get<EndlessMinion>("Endless Minion");
        Shoot();
        Floor();
        Assert.Equal(3, minion.hp);
        Run(1.1f);
        Shoot();
        Hit("Endless Minion", 3);
        // On death the minion fires one extra bullet alongside the one still flying.
        Assert.Equal(2, Bullets);
        Assert.Contains("sound", log.ToString());
        Floor();
        // A bullet is still in flight, so the floor hit does not end the step.
        Assert.Equal(0, MapGenerator.stepEnd);
        log.GetStringBuilder().Clear();
        minion.tag = "Arcane";
        minion.Postproceed(true);
        Frame();
        // With the Arcane tag, the forced death adds no bullet and plays no sound.
        Assert.Equal(1, Bullets);
        Assert.DoesNotContain("sound", log.ToString());
    }

    [Fact]
    public void JokerHealsAndMarksNeighboursUntilAlone()
    {
        Play();
        var joker = Get<Joker>("Joker");
        Shoot();
        Hit("Joker");
        Assert.Equal(25, joker.hp);
        Hit("Joker");
        Transform effects = Find("Effects").transform;
        Assert.Equal(1, effects.childCount);
        // The positions are compared as strings, which matches them at the precision ToString
        // shows.
        Assert.Equal(new Vector3(-2, 3, -1).ToString(), effects.GetChild(0).position.ToString());
        Hit("Block 1", 2);
        Hit("Joker");
        // Once its neighbour is destroyed, the hit leaves the Joker at 25.
        Assert.Equal(25, joker.hp);
    }

    [Fact]
    public void MajorFillsItsRow()
    {
        Play();
        Assert.Equal(40, Get<Major>("Major").hp);
        Shoot();
        Floor();
        Assert.Equal(42, Get<Major>("Major").hp);
        var row = Find<Block>().Where(b => b.transform.position.y == 1).Select(b => b.transform.position.x + ":" + b.hp);
        // The row is listed in the order the blocks are found, and only the Major took the +2 step
        // growth.
        Assert.Equal(new[] { "-2:3", "2:42", "-1:2", "0:2", "1:2" }, row);
    }

    [Fact]
    public void TrailEffectMovesToItsEnd()
    {
        Load("Home");
        var trail = new GameObject("Trail").AddComponent<TrailEffect>();
        trail.Move(Vector3.zero, new Vector3(7, 0, 0));
        Run(0.5f);
        // Halfway through the time, the trail is halfway along: 3.5 of 7.
        Assert.Equal(3.5, trail.transform.position.x, 1);
        Run(1.1f);
        Assert.Equal(7, trail.transform.position.x);
    }
}
