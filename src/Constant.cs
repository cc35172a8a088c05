/// <summary>
/// Settings, saved-data key names and run state shared by the scripts. Level data has one entry a
/// level, and level numbers start at 1, so level n reads index n - 1.
/// </summary>
public static class Constant
{
    // PlayerPrefs key names. _Weapon holds the equipped weapon's number, _Weapon1..5 the owned flags.
    public static string _Cash = "Cash";
    public static string _CurrentLevel = "CurrentLevel";
    public static string _LevelCompleted = "LevelCompleted";
    public static string _Weapon = "Weapon";
    public static string _Weapon1 = "Weapon1";
    public static string _Weapon2 = "Weapon2";
    public static string _Weapon3 = "Weapon3";
    public static string _Weapon4 = "Weapon4";
    public static string _Weapon5 = "Weapon5";

    // Levels 1 to 12: enemies to kill, bombs to defuse and seconds allowed.
    public static int[] enemyArr = { 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14 };
    public static int[] BombArr = { 1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3, 3 };
    public static float[] timeArr = { 120, 135, 150, 165, 180, 195, 210, 225, 240, 255, 270, 285 };

    // Run state of the level being played, which GameController resets and sets.
    public static int killEnemy, TotalEnemy, TotalBomb, DifcuseBomb;
    public static bool isLevelFail, gamepause, isGameComplete, isLevelUp, isTimeUp, isBombDisplay;
    public static bool isAdDisplayOnRestart, isAdDisplayOnMainMenu, isMoveToLevelSelection;
    // Levels completed this session. GameController prompts for a rating at 2.
    public static int RateUsCount;

    // The developer set by mmManager.Start, and each developer's links to its page of more games
    // and to rating this game.
    public static string _dName;
    public static string GalvodexURLMoreApp_Android = "https://play.google.com/store/apps/developer?id=Galvodex";
    public static string TorterenURLMoreApp_Android = "https://play.google.com/store/apps/developer?id=Torteren";
    public static string PrivelinURLMoreApp_Android = "https://play.google.com/store/apps/developer?id=Privelin";
    public static string GalvodexURLRate_Android = "https://play.google.com/store/apps/details?id=com.galvodex.game";
    public static string TorterenURLRate_Android = "https://play.google.com/store/apps/details?id=com.torteren.game";
    public static string PrivelinURlRate_Android = "https://play.google.com/store/apps/details?id=com.privelin.game";
}
