/*
 * Runs the example scenes end to end on the engine: each test starts from cleared saved data,
 * loads Splash so it seeds the save and reaches the main menu, and may then load a later scene
 * directly. Handlers are called on scripts found in Engine.objects, and any action that requests a
 * scene change is followed by Step, because a requested load only happens at the end of a frame.
 * Timed behaviour is driven with Program.Wait, which turns seconds into frames of a thirtieth of a
 * second. All state is static (the engine's object list, PlayerPrefs, Constant and the console
 * writer), so tests run one at a time and the constructor resets what a scene load leaves alone.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The scenes as example/ builds them: each test resets the saved data and the shared state, loads
// the first scene, runs frames and calls the handlers as a click does.
public class GameTests
{
    /// <summary>
    /// Collects all console output of one test, including ad lines, opened URLs and the exceptions
    /// the engine prints, for Count and the Contains checks.
    /// </summary>
    readonly StringWriter printed = new StringWriter();

    /// <summary>
    /// Runs once for the class, since AddScene appends and a second registration would add
    /// duplicate names.
    /// </summary>
    static GameTests()
    {
        Scenes.Register();
        // Script finds the new Loading, because Engine.Load removes the old scene's objects from
        // the list before it builds this one.
        Engine.AddScene("Splash with no scene", () => { Scenes.Splash(); Script<Loading>().sceneName = ""; });
    }

    public GameTests()
    {
        // A fresh writer per test means counts see only this test's output.
        Console.SetOut(printed);
        PlayerPrefs.DeleteAll();
        // These statics survive scene loads: the rating count would carry completions over from
        // earlier tests, and a quit from an earlier test would stay set.
        Constant.RateUsCount = 0;
        Engine.quit = false;
    }

    static void Step() => Engine.Frame(1f / 30);

    static void Load(string scene)
    {
        // LoadScene only records the name; the Step builds the scene and runs Awake and Start for
        // its scripts in the same frame.
        SceneManager.LoadScene(scene);
        Step();
    }

    // Splash seeds the save data and goes on to the main menu.
    static void Begin(string scene = "MainMenu")
    {
        Load("Splash");
        // 0.2 seconds is 6 frames, well past the two frames the splash needs to reach the main
        // menu.
        Program.Wait(0.2f);
        if (scene != "MainMenu")
            Load(scene);
    }

    /// <summary>
    /// Searches every object, active or not, in creation order, and throws if none has the
    /// component.
    /// </summary>
    static T Script<T>() where T : Component => Engine.objects.Select(o => o.GetComponent<T>()).First(s => s != null);
    /// <summary>
    /// GameObject.Find sees only active objects and a null object converts to false, so a hidden or
    /// missing name reads as not shown.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name);
    /// <summary>
    /// Throws when the object is hidden or missing, which fails the test.
    /// </summary>
    static string Label(string name) => GameObject.Find(name).GetComponent<Text>().text;
    /// <summary>
    /// Cash is saved as a float, and GetInt on a float value would read 0.
    /// </summary>
    static float Cash => PlayerPrefs.GetFloat(Constant._Cash);
    /// <summary>
    /// Counts by splitting: output holding the text twice splits into three parts, giving 2.
    /// </summary>
    int Count(string text) => printed.ToString().Split(text).Length - 1;

    static void Click(string button)
    {
        // Passes the button's active object, or null when it is hidden, to the menu's one handler;
        // the Step lets any scene load it asked for happen.
        Script<mmManager>()._OnButtonPress(GameObject.Find(button));
        Step();
    }

    static void Complete()
    {
        // Reaching the level's bomb total and then waiting 63 frames passes the two-second
        // completion delay seen in the completion test.
        Constant.DifcuseBomb = Constant.TotalBomb;
        Program.Wait(2.1f);
    }

    [Fact]
    public void NewPlayerSaveDataIsSeededAndASavedKeyIsKept()
    {
        Begin();
        Assert.Equal(500, Cash);
        Assert.Equal(1, PlayerPrefs.GetInt(Constant._CurrentLevel));
        Assert.Equal(1, PlayerPrefs.GetInt(Constant._LevelCompleted));
        Assert.Equal(1, PlayerPrefs.GetInt(Constant._Weapon));
        Assert.Equal(1, PlayerPrefs.GetInt(Constant._Weapon1));
        Assert.All(new[] { Constant._Weapon2, Constant._Weapon3, Constant._Weapon4, Constant._Weapon5 },
            key => Assert.True(PlayerPrefs.HasKey(key) && PlayerPrefs.GetInt(key) == 0));
        Assert.Equal("no", PlayerPrefs.GetString("RateUs"));

        // Set after the first seeding, and both survive a second splash, so the seeding does not
        // overwrite these keys.
        PlayerPrefs.SetFloat(Constant._Cash, 900);
        PlayerPrefs.SetInt(Constant._LevelCompleted, 4);
        Begin();
        Assert.Equal(900, Cash);
        Assert.Equal(4, PlayerPrefs.GetInt(Constant._LevelCompleted));
    }

    [Fact]
    public void LoadingSwitchesOnceTheSceneHasLoadedAndAnEmptyNameLoadsNothing()
    {
        Load("Splash");
        // With LoadLevelAsync a requested scene reaches 0.9 in one frame and is built in the next,
        // which gives this two-frame switch.
        Step();
        Assert.Equal("Splash", Engine.scene);
        Step();
        Assert.Equal("MainMenu", Engine.scene);

        Load("Splash with no scene");
        // Engine.Call and coroutine steps print their exceptions instead of throwing, so the
        // printed output is where a failure would show.
        Program.Wait(1);
        Assert.Equal("Splash with no scene", Engine.scene);
        Assert.DoesNotContain("exception", printed.ToString());
    }

    [Fact]
    public void PlayShowsTheUnityAdFirstAndAdmobAfter()
    {
        Begin();
        Click("Play");
        Assert.Equal("Weapon Selection", Engine.scene);
        Load("MainMenu");
        Click("Play");
        Assert.Equal("Weapon Selection", Engine.scene);
        // The \s+ allows for the newline that Console.WriteLine puts between the two ad lines.
        Assert.Matches("ad: unity\\s+ad: admob", printed.ToString());
    }

    [Fact]
    public void EscapeOpensTheExitDialogWithOneAdNoClosesItAndYesQuits()
    {
        Begin();
        // Input.down is cleared at the end of every frame, so each press needs its own Step to be
        // read.
        Engine.Press(KeyCode.Escape);
        Step();
        Engine.Press(KeyCode.Escape);
        Step();
        Assert.True(Shown("Exit dialog"));
        Assert.Equal(1, Count("ad: unity"));
        Click("No");
        Assert.False(Shown("Exit dialog"));

        // A missing key also reads 0, so the check holds whether Yes deletes this key or sets it
        // to 0.
        PlayerPrefs.SetInt("AAMDA", 1);
        Click("Yes");
        // Application.Quit calls OnApplicationQuit on the active scripts before it sets quit.
        Assert.True(Engine.quit);
        Assert.Equal(0, PlayerPrefs.GetInt("AAMDA"));
    }

    [Fact]
    public void MoreRateAndPromoOpenTheirLinks()
    {
        Begin();
        Click("More");
        Script<RateButton>().RateButtonClick();
        Script<PromoScript>()._OnPromoLink("https://example.com/promo");
        Assert.Contains("open URL: " + Constant.GalvodexURLMoreApp_Android, printed.ToString());
        Assert.Contains("open URL: " + Constant.GalvodexURLRate_Android, printed.ToString());
        Assert.Contains("open URL: https://example.com/promo", printed.ToString());
    }

    [Fact]
    public void FreeCoinsPayOnlyWhileTheObjectIsActive()
    {
        Begin();
        GameRewarded video = Script<GameRewarded>();
        // The seeded 500 plus 2000 for the video gives 2500; once the object is inactive, the
        // second call pays nothing.
        video.showVideo();
        Assert.Equal(2500, Cash);
        video.gameObject.SetActive(false);
        video.showVideo();
        Assert.Equal(2500, Cash);
    }

    [Fact]
    public void BrowsingShowsAnUnownedWeaponLockedAndEquipsAnOwnedOne()
    {
        Begin("Weapon Selection");
        WeaponManager shop = Script<WeaponManager>();
        Step();
        Assert.False(Shown("Right arrow"));
        // OnLeft goes to the next weapon, here from 1 to 2; weapon 2 is unowned, so its lock,
        // price and buy objects show, Next hides, and the equipped weapon stays 1.
        shop.OnLeft();
        Assert.True(Shown("Weapon 2") && Shown("Name of weapon 2") && Shown("Lock 2") && Shown("Price 2") && Shown("Buy 2"));
        Assert.False(Shown("Weapon 1") || Shown("Next"));
        Assert.Equal(0.88f, GameObject.Find("Stat 2").GetComponent<Image>().fillAmount);
        Assert.Equal(1, PlayerPrefs.GetInt(Constant._Weapon));

        // Marking weapon 3 owned before moving onto it makes the shop equip it on arrival and show
        // Next instead of its lock.
        PlayerPrefs.SetInt(Constant._Weapon3, 1);
        shop.OnLeft();
        Assert.Equal(3, PlayerPrefs.GetInt(Constant._Weapon));
        Assert.True(Shown("Next"));
        Assert.False(Shown("Lock 3"));
        // Two more moves reach weapon 5, the last, where only the back arrow is expected to show.
        shop.OnLeft();
        shop.OnLeft();
        Step();
        Assert.True(Shown("Weapon 5") && Shown("Right arrow"));
        Assert.False(Shown("Left arrow"));
    }

    [Fact]
    public void BuyingTakesThePriceAndTooLittleCashShowsTheDialog()
    {
        Begin("Weapon Selection");
        WeaponManager shop = Script<WeaponManager>();
        Action[] buy = { shop.BuyWeapon2, shop.BuyWeapon3, shop.BuyWeapon4, shop.BuyWeapon5 };
        string[] owned = { Constant._Weapon2, Constant._Weapon3, Constant._Weapon4, Constant._Weapon5 };
        float[] price = { 5000, 20000, 35000, 42000 };
        for (int i = 0; i < 4; i++)
        {
            // Starting each purchase at price plus 1000 means a balance of 1000 proves exactly the
            // price was taken, such as 5000 for weapon 2.
            PlayerPrefs.SetFloat(Constant._Cash, price[i] + 1000);
            buy[i]();
            Assert.Equal(1000, Cash);
            Assert.Equal(1, PlayerPrefs.GetInt(owned[i]));
        }
        Assert.True(Shown("Purchased dialog") && Shown("Next"));
        Assert.False(Shown("Lock 5") || Shown("Buy 5"));

        // Unowning weapon 3 lets it be bought again; 1000 cash against its 20000 price is refused
        // and changes nothing.
        PlayerPrefs.SetInt(Constant._Weapon3, 0);
        shop.BuyWeapon3();
        Assert.True(Shown("Not enough cash dialog"));
        Assert.Equal(1000, Cash);
        Assert.Equal(0, PlayerPrefs.GetInt(Constant._Weapon3));
        // 1.1 seconds is 33 frames, enough for the dialogs to close on their own.
        Program.Wait(1.1f);
        Assert.False(Shown("Not enough cash dialog") || Shown("Purchased dialog"));
    }

    [Fact]
    public void ShopShowsCashAndLevelAndItsButtonsClickAndMove()
    {
        Begin("Weapon Selection");
        Step();
        // Both labels come from the seeded save: 500 cash and current level 1.
        Assert.Equal("$ 500", Label("Cash"));
        Assert.Equal("1", Label("Level"));
        Script<WeaponManager>().NextButton();
        Step();
        // The click sound is index 1 on the AudioManager kept from the splash.
        Assert.True(AudioManager._Instance.adSource[1].isPlaying);
        Assert.Equal("Level Selection", Engine.scene);
        Load("Weapon Selection");
        Script<WeaponManager>().BackButton();
        Step();
        Assert.Equal("MainMenu", Engine.scene);
    }

    [Fact]
    public void LevelSelectionUnlocksPicksPagesAndMovesOn()
    {
        Begin();
        // Set after the splash seeding, so levels 1 to 3 load unlocked and level 4 onward stays
        // locked.
        PlayerPrefs.SetInt(Constant._LevelCompleted, 3);
        Load("Level Selection");
        LevelManager levels = Script<LevelManager>();
        Assert.False(Shown("Lock 3"));
        Assert.True(Shown("Lock 4"));
        levels.OnClickLevel(3);
        Assert.Equal(3, PlayerPrefs.GetInt(Constant._CurrentLevel));
        Assert.True(Shown("Selected 3"));

        // Four left clicks from page 1 go past the fourth page, so the test expects paging to stop
        // at page 4, from which one right click gives page 3.
        for (int i = 0; i < 4; i++)
            levels.OnLeftArrowClick();
        levels.OnRightArrow();
        Assert.True(Shown("Page 3"));
        Assert.False(Shown("Page 1") || Shown("Page 4"));

        levels.NextButton();
        Assert.True(Shown("Loading"));
        Assert.Contains("ad: chartboost", printed.ToString());
        // The scene holds for 1.1 seconds (33 frames) and is Level1 six frames later.
        Program.Wait(1.1f);
        Assert.Equal("Level Selection", Engine.scene);
        Program.Wait(0.2f);
        Assert.Equal("Level1", Engine.scene);

        Load("Level Selection");
        Script<LevelManager>().BackButton();
        Step();
        Assert.Equal("Weapon Selection", Engine.scene);
    }

    [Fact]
    public void ALockedLevelShowsTheDialogForASecondAndSavesNothing()
    {
        Begin("Level Selection");
        LevelManager levels = Script<LevelManager>();
        // The seeded completed level is 1, so level 2 is locked: the click only shows the dialog
        // and leaves the current level at 1.
        levels.OnClickLevel(2);
        Assert.True(Shown("Locked dialog"));
        Assert.Equal(1, PlayerPrefs.GetInt(Constant._CurrentLevel));
        Program.Wait(1.1f);
        Assert.False(Shown("Locked dialog"));
        levels.OnClickLevel(2);
        // Ok closes the dialog at once instead of letting it time out.
        levels.Ok();
        Assert.False(Shown("Locked dialog"));
    }

    [Theory]
    [InlineData(5, 150)]
    [InlineData(10, 200)]
    [InlineData(11, 250)]
    public void LevelStartShowsTheSavedLevelAndSetsPlayerAndHitPoints(int level, float hitPoints)
    {
        Begin();
        // Set before Level1 loads, so its start reads level n and uses the nth environment, spawn
        // point and bomb, at array index n - 1.
        PlayerPrefs.SetInt(Constant._CurrentLevel, level);
        Load("Level1");
        Assert.True(Shown("Environment " + level));
        Assert.False(Shown("Environment 1") || Shown("Bomb " + level));
        GameObject player = GameObject.Find("FPS Player"), spawn = GameObject.Find("Spawn point " + level);
        // For level 5 this is spawn point 5, at x 400.
        Assert.Equal(spawn.transform.position, player.transform.position);
        // The look rotation takes the spawn point's facing of 30·(n-1) degrees, which is 120 for
        // level 5.
        Assert.Equal(spawn.transform.eulerAngles.y, GameObject.Find("Camera").GetComponent<SmoothMouseLook>().originalRotation.eulerAngles.y);
        Assert.Equal(hitPoints, player.GetComponent<FPSPlayer>().hitPoints);
        Assert.Equal(hitPoints, player.GetComponent<FPSPlayer>().maximumHitPoints);
    }

    [Fact]
    public void KillingAllShowsTheBombAndDefusingCompletesTheLevelTwoSecondsLater()
    {
        Begin("Level1");
        // Level 1 needs 3 kills and 1 bomb within 120 seconds; at 2 kills the bomb stays hidden.
        Constant.killEnemy = 2;
        Step();
        Assert.Equal("2/3", Label("Kills"));
        Assert.StartsWith("1:5", Label("Time"));
        Assert.False(Shown("Bomb 1"));
        Constant.killEnemy = 3;
        Step();
        Assert.True(Shown("Bomb 1"));
        Constant.DifcuseBomb = 1;
        // 57 frames (1.9 s) after the defuse no panel shows; 6 more make 63 frames, 2.1 s, past
        // the two-second delay.
        Program.Wait(1.9f);
        Assert.False(Shown("Complete panel"));
        Program.Wait(0.2f);
        Assert.True(Shown("Complete panel") && Shown("End panel"));
        // The seeded 500 plus 900 won; the completed level moves from 1 to 2.
        Assert.Equal(1400, Cash);
        Assert.Equal("3", Label("Kills made"));
        Assert.Equal("$ 900", Label("Cash won"));
        Assert.Equal(2, PlayerPrefs.GetInt(Constant._LevelCompleted));
    }

    [Fact]
    public void ReplayingAnEarlierLevelUnlocksNothing()
    {
        Begin();
        PlayerPrefs.SetInt(Constant._LevelCompleted, 3);
        // The current level is still 1, below the saved completed level 3, so finishing it keeps
        // both values.
        Load("Level1");
        Complete();
        Assert.True(Shown("Complete panel"));
        Assert.Equal(3, PlayerPrefs.GetInt(Constant._LevelCompleted));
        Assert.Equal(1, PlayerPrefs.GetInt(Constant._CurrentLevel));
    }

    [Fact]
    public void TimeUpFailsTheLevelAndPaysOnce()
    {
        Begin("Level1");
        Constant.killEnemy = 2;
        // 118.5 s is 3555 frames of the 120 s allowed, with the level still one kill short.
        Program.Wait(118.5f);
        Assert.False(Shown("Fail panel"));
        Program.Wait(1);
        // Two separate waits after time runs out show that the failure pays and shows its ad once,
        // not every frame: 500 seeded plus 600.
        Program.Wait(1);
        Assert.True(Shown("Fail panel") && Shown("End panel"));
        Assert.Equal(1100, Cash);
        Assert.Equal(1, Count("ad: unity"));

        // The last bomb defused with under two seconds left still completes the level.
        Load("Level1");
        Constant.killEnemy = 3;
        // Time runs out during the two-second wait after the last defuse, and the level is still
        // expected to complete.
        Program.Wait(118.5f);
        Complete();
        Assert.True(Shown("Complete panel"));
        Assert.False(Shown("Fail panel"));
    }

    [Fact]
    public void PauseHoldsTheClockAndCompletionAndRestartBeginsAgainWithAnAd()
    {
        Begin("Level1");
        GameController game = GameController.Instance;
        Constant.killEnemy = 3;
        Constant.DifcuseBomb = 1;
        Step();
        // Invoke timers count down by Time.deltaTime, the frame time scaled by Time.timeScale.
        game.OnPause();
        string time = Label("Time");
        Program.Wait(3);
        Assert.True(Shown("Pause panel"));
        Assert.Equal(time, Label("Time"));
        Assert.False(Shown("Complete panel"));
        Assert.Equal(0, AudioManager._Instance.adSource[0].volume);
        game.OnResume();
        Assert.False(Shown("Pause panel"));
        Assert.Equal(1, AudioManager._Instance.adSource[0].volume);
        Program.Wait(2.1f);
        Assert.True(Shown("Complete panel"));

        // Restart rebuilds the level, and the engine drops an Invoke timer whose object was
        // destroyed without calling it, so the earlier pending completion never fires in the new
        // level.
        game.OnRestart();
        Step();
        Assert.Equal(1, Count("ad: chartboost"));
        Assert.NotSame(game, GameController.Instance);
        Assert.Equal(0, Constant.killEnemy);
        Assert.False(Shown("Complete panel"));
        Program.Wait(2.1f);
        Assert.False(Shown("Complete panel"));
    }

    [Fact]
    public void NextLevelAndMainMenuLeaveTheLevel()
    {
        Begin("Level1");
        GameController.Instance.NextLevel();
        Step();
        Assert.Equal(2, PlayerPrefs.GetInt(Constant._CurrentLevel));
        Assert.Equal("Level Selection", Engine.scene);
        Load("Level1");
        GameController.Instance.OnPause();
        GameController.Instance.MainMenu();
        Step();
        Assert.Equal("MainMenu", Engine.scene);
        Assert.Equal(1, Count("ad: unity"));
    }

    [Fact]
    public void OnScreenButtonsWriteTheirStateToThePlayersInputControl()
    {
        Begin("Level1");
        InputMobile buttons = Script<InputMobile>();
        InputControl input = GameObject.Find("FPS Player").GetComponent<InputControl>();
        (Action<bool> press, Func<bool> state)[] controls =
        {
            (buttons._MoveLeft, () => input.leftHold), (buttons._MoveRight, () => input.rightHold),
            (buttons._MoveForward, () => input.forwardHold), (buttons._MoveBackward, () => input.backHold),
            (buttons._Run, () => input.sprintHold), (buttons._ReloadWeapon, () => input.reloadPress),
            (buttons._Shoot, () => input.fireHold), (buttons._Jump, () => input.jumpPress),
            (buttons.use, () => input.useHold), (buttons.pause, () => input.pausePress),
            (buttons.reStart, () => input.pausePress), (buttons.thrownObject, () => input.throwHold),
            (buttons.dropWeapon, () => input.dropPress), (buttons._Zoom, () => input.zoomHold),
        };
        // Each on-screen button is pressed and released in turn and must set, then clear, its
        // field; restart writes the same field as pause.
        foreach ((Action<bool> press, Func<bool> state) in controls)
        {
            press(true);
            Assert.True(state());
            press(false);
            Assert.False(state());
        }
        // The wheel value is passed through unchanged.
        buttons._WeaponChange(0.5f);
        Assert.Equal(0.5f, input.mouseWheel);
    }

    [Fact]
    public void RateUsShowsOnTheSecondCompletionAndItsButtonsWork()
    {
        Begin("Level1");
        // Constant.RateUsCount counts completions this session and is reset per test, so the
        // prompt comes at the second one.
        Complete();
        Assert.False(Shown("Rate dialog"));
        GameController.Instance.OnRestart();
        Step();
        Complete();
        Assert.True(Shown("Rate dialog"));
        RateUsScript dialog = Script<RateUsScript>();
        dialog.Later();
        Assert.False(Shown("Rate dialog"));
        Assert.Equal("no", PlayerPrefs.GetString("RateUs"));

        // Shown again by hand, so both remaining buttons are tried on the same object.
        dialog.gameObject.SetActive(true);
        dialog.Rate();
        Assert.Equal("yes", PlayerPrefs.GetString("RateUs"));
        Assert.Contains("open URL: " + Constant.GalvodexURLRate_Android, printed.ToString());
        // Set back to no, so Never is seen to write yes by itself.
        PlayerPrefs.SetString("RateUs", "no");
        dialog.Never();
        Assert.Equal("yes", PlayerPrefs.GetString("RateUs"));
        Assert.False(Shown("Rate dialog"));
    }

    [Fact]
    public void RateUsIsNotShownOnceRated()
    {
        Begin("Level1");
        // A saved yes, written after the splash seeded no, keeps the prompt away even at the
        // second completion.
        PlayerPrefs.SetString("RateUs", "yes");
        Complete();
        GameController.Instance.OnRestart();
        Step();
        Complete();
        Assert.False(Shown("Rate dialog"));
    }
}
