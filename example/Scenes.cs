// The scenes as the engine would load them: each script on its object with its fields wired. There
// is no art; each object gets the name that the code looks up, or one that tells it apart.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // In build order: Splash is loaded first.
    public static void Register()
    {
        // Registration order is the build index used by Application.LoadLevel(int) and
        // loadedLevel, so Splash is 0 and Level1 is 4.
        Engine.AddScene("Splash", Splash);
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("Weapon Selection", WeaponSelection);
        Engine.AddScene("Level Selection", LevelSelection);
        Engine.AddScene("Level1", Level1);
    }

    public static void Splash()
    {
        Add<VariableIntilize>("VariableIntilize");
        GameObject audio = Obj("AudioManager");
        // Three sources on one object; a shorter array would make the click methods, which index 1
        // and 2, throw.
        audio.AddComponent<AudioManager>().adSource = new[] { audio.AddComponent<AudioSource>(), audio.AddComponent<AudioSource>(), audio.AddComponent<AudioSource>() };
        // The name must match a registered scene; the tests blank it to check that nothing then
        // loads.
        Add<Loading>("Loading").sceneName = "MainMenu";
    }

    public static void MainMenu()
    {
        mmManager menu = Add<mmManager>("mmManager");
        menu.dName = mmManager.developer.Galvodex;
        // Created inactive, so the dialog stays hidden until the menu opens it.
        menu.exit = Obj("Exit dialog", false);
        // Plain named objects whose names are what the menu's handler receives through
        // GameObject.Find.
        foreach (string button in new[] { "Play", "More", "Setting", "Yes", "No" })
            Obj(button);
        Add<GameRewarded>("FreeCoins");
        Add<RateButton>("Rate");
        Add<PromoScript>("Promo");
    }

    public static void WeaponSelection()
    {
        WeaponManager shop = Add<WeaponManager>("WeaponManager");
        // Weapon 1 to 5, with only the first left visible at start.
        shop.Weapon = Objs("Weapon", 5);
        foreach (GameObject weapon in shop.Weapon.Skip(1))
            weapon.SetActive(false);
        shop.lockButton = Objs("Lock", 5);
        shop.cashtxt = Many<Text>("Price", 5);
        // This scene has no info texts or glow objects, so these get empty arrays rather than
        // null.
        shop.infoTxt = new Text[0];
        shop.buy = Many<Button>("Buy", 5);
        shop.buttonGlow = new GameObject[0];
        shop.nextbutton = Obj("Next");
        shop.dialog = Obj("Not enough cash dialog");
        shop.dialog1 = Obj("Purchased dialog");
        shop.totalCash = Add<Text>("Cash");
        shop.levelNo = Add<Text>("Level");
        // OnLeft moves to the next weapon, OnRight back.
        shop.buttonArr = new[] { Add<Button>("Left arrow"), Add<Button>("Right arrow") };
        shop.weaponName = Many<Image>("Name of weapon", 5);
        shop.wproperty = Many<Image>("Stat", 3);
    }

    public static void LevelSelection()
    {
        LevelManager levels = Add<LevelManager>("LevelManager");
        levels.dialog = Obj("Locked dialog");
        levels.loading = Obj("Loading");
        levels.level = Objs("Level", 12);
        levels.lockImg = Objs("Lock", 12);
        // Selection marks and all pages start hidden, and page 1 is then switched on; the 12
        // levels are spread over 4 pages.
        levels.replaceImage = Objs("Selected", 12, false);
        levels.levelObj = Objs("Page", 4, false);
        levels.levelObj[0].SetActive(true);
        levels.LeftArrow = Obj("Left arrow");
        levels.RightArrow = Obj("Right arrow");
    }

    public static void Level1()
    {
        PlayerInitlize start = Add<PlayerInitlize>("PlayerInitlize");
        start.fpsPlayer = Obj("FPS Player");
        start.fpsPlayer.AddComponent<InputControl>();
        start.fpsPlayer.AddComponent<FPSPlayer>();
        start.fpsCamera = Add<SmoothMouseLook>("Camera").gameObject;
        start.level = Objs("Environment", 12);
        start.playerPos = Objs("Spawn point", 12);
        // Each spawn point differs in place and facing so it can be told apart: point n sits at x
        // = 100·(n-1) facing 30·(n-1) degrees, so point 5 is at x 400 facing 120.
        for (int i = 0; i < 12; i++)
        {
            start.playerPos[i].transform.position = new Vector3(100 * i, 0, 10);
            start.playerPos[i].transform.eulerAngles = new Vector3(0, 30 * i, 0);
        }
        start.BombObj = Objs("Bomb", 12);

        GameController game = Add<GameController>("GameController");
        game.pausePanel = Obj("Pause panel", false);
        game.congratxPanel = Obj("End panel");
        game.gFailPanel = Obj("Fail panel", false);
        game.gCompletePanel = Obj("Complete panel", false);
        // The dialog starts hidden, and GameController is given its object, not the script.
        game.RateDialog = Add<RateUsScript>("Rate dialog", false).gameObject;
        game.bombBar = Add<Image>("Bomb bar");
        game._next = Obj("Next level");
        game.lblEnemy = Add<Text>("Kills");
        game.lblTime = Add<Text>("Time");
        game.infoLbl = new[] { Add<Text>("Kills made"), Add<Text>("Time left"), Add<Text>("Cash won") };
        Add<InputMobile>("InputMobile");
        Add<AudioSource>("As");
    }

    /// <summary>
    /// Each new object adds itself to Engine.objects, so the creation order here is the order that
    /// Find and the engine's script passes see.
    /// </summary>
    static GameObject Obj(string name, bool active = true)
    {
        GameObject o = new GameObject(name);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Numbers the copies from 1, so Objs("Lock", 3) gives Lock 1, Lock 2 and Lock 3; name n
    /// matches level or weapon n, while its array index is n - 1.
    /// </summary>
    static GameObject[] Objs(string name, int count, bool active = true) => Enumerable.Range(1, count).Select(n => Obj(name + " " + n, active)).ToArray();

    /// <summary>
    /// A script added here gets Awake and Start only in the engine's next Begin pass, after the
    /// whole scene is built.
    /// </summary>
    static T Add<T>(string name, bool active = true) where T : Component, new() => Obj(name, active).AddComponent<T>();

    /// <summary>
    /// One component per object, in the same order as the numbered names.
    /// </summary>
    static T[] Many<T>(string name, int count) where T : Component, new() => Objs(name, count).Select(o => o.AddComponent<T>()).ToArray();
}
