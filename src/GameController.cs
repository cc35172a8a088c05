/*
 * Runs one level's play loop. Start reads the saved current level and looks up that level's enemy
 * count, bomb count, time limit and bomb object from shared tables. Each Update counts the timer
 * down and refreshes the labels. Once every enemy is killed it shows the bomb, and once every bomb
 * is defused it schedules OnComplete two seconds later; if the timer runs out first, it calls
 * OnFail. Both end paths pay kill cash, freeze time and show the result panels, and completion
 * also advances saved progress. Static Constant flags, reset in Awake, keep each transition to one
 * firing per scene load.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameController : MonoBehaviour
{

    public GameObject pausePanel, congratxPanel, gFailPanel, gCompletePanel, RateDialog;
    public static GameController Instance;
    public Image bombBar;
    private GameObject Bomb;
    public GameObject _next;
    public int levelCount;
    public string levelName;
    /// <summary>
    /// Fractional values set by CalculateTime each frame from totalTime; the label casts Minutes
    /// and Seconds to int.
    /// </summary>
    float Minutes, Hours, Seconds;
    bool isGameOver = false;
    bool isGameFail = false;
    bool isAdDisplay = false;
    int Clevel, Slevel;
    int tEnemy;
    int kEnemy;
    int levelNo = 1;
    string timeText = string.Empty;
    public Text lblEnemy, lblTime;
    public Text[] infoLbl;
    float totalTime;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        // Time.timeScale is global and survives scene loads, and SetTimeScale leaves it at 0, so
        // without this a reloaded level would start frozen.
        Time.timeScale = 1.0f;
        // Constant fields are static and outlive the scene, so a reload through OnRestart would
        // otherwise keep the counts and flags from the previous run.
        Constant.killEnemy = 0; Constant.TotalBomb = 0; Constant.DifcuseBomb = 0;
        Constant.isLevelFail = false;
        Constant.gamepause = false;
        Constant.isGameComplete = false;
        Constant.isLevelUp = false;
        Constant.isTimeUp = false;
        Constant.isBombDisplay = false;
        Constant.isAdDisplayOnRestart = false;
        Constant.isAdDisplayOnMainMenu = false;
    }
    void Start()
    {
        // The saved level is 1-based, so every table is read at levelNo - 1; level 3 reads element
        // 2. VariableIntilize writes 1 when the key is missing.
        levelNo = PlayerPrefs.GetInt(Constant._CurrentLevel);
        Constant.TotalEnemy = Constant.enemyArr[levelNo - 1];
        Constant.TotalBomb = Constant.BombArr[levelNo - 1];
        totalTime = Constant.timeArr[levelNo - 1];

        // PlayerInitlize sets Instance in its Awake and hides every bomb there, so this bomb stays
        // hidden until Update shows it.
        Bomb = PlayerInitlize.Instance.BombObj[levelNo - 1];

        if (levelNo == 12)
        {
            _next.SetActive(false);
        }

        congratxPanel.SetActive(false);
    }
    void Update()
    {

        if (lblEnemy)
        {
            lblEnemy.text = Constant.killEnemy + "/" + Constant.TotalEnemy;
        }
        // Time.deltaTime is scaled, so the countdown stops while SetTimeScale holds timeScale at
        // 0.
        totalTime -= Time.deltaTime;
        int tSec = (int)totalTime;
        CalculateTime();
        timeText = string.Empty;
        timeText += ((int)Minutes);
        timeText += ":";
        timeText += ((int)Seconds);
        if (lblTime)
        {
            lblTime.text = timeText;
        }
        // The cast to int truncates, so time-up fires once the remaining time drops below one
        // second (0.7 becomes 0). The flag keeps it to one call, and a level whose bombs are all
        // defused can no longer fail.
        if (tSec == 0 && !Constant.isTimeUp && !Constant.isLevelUp)
        {
            Constant.isTimeUp = true;
            OnFail();
        }
        // isBombDisplay keeps this to once per load; a level whose enemy count is 0 shows its bomb
        // on the first frame.
        if (Constant.TotalEnemy == Constant.killEnemy && !Constant.isBombDisplay)
        {
            Constant.isBombDisplay = true;
            if (Bomb)
            {
                Bomb.SetActive(true);
            }
        }
        // isLevelUp stops the call from being rescheduled every frame; Invoke runs on scaled time,
        // so a pause during the 2 s delay holds it back.
        if (Constant.TotalBomb == Constant.DifcuseBomb && !Constant.isLevelUp)
        {
            Constant.isLevelUp = true;
            Invoke("OnComplete", 2f);
        }
    }

    public void OnRestart()
    {
        AudioManager._Instance.adSource[0].volume = 1f;
        AudioManager._Instance.buttonSound();
        pausePanel.SetActive(false);
        // Both flags come from OnPause and both are cleared, so one pause leads to at most one ad,
        // from whichever exit button is pressed.
        if (Constant.isAdDisplayOnRestart)
        {
            Constant.isAdDisplayOnRestart = false;
            Constant.isAdDisplayOnMainMenu = false;
            AdsNetwork.ShowNonIncentiveAd("chartboost");
        }
        // Reloading the scene reruns Awake, which resets the time scale and the Constant state.
        Application.LoadLevel(Application.loadedLevel);
    }
    public void OnResume()
    {
        Time.timeScale = 1f;
        AudioManager._Instance.adSource[0].volume = 1f;
        AudioManager._Instance.buttonSound();
        pausePanel.SetActive(false);
    }

    public void OnPause()
    {
        AudioManager._Instance.buttonSound();
        AudioManager._Instance.adSource[0].volume = 0f;
        pausePanel.SetActive(true);
        Constant.isAdDisplayOnMainMenu = true;
        Constant.isAdDisplayOnRestart = true;
        SetTimeScale();
    }

    public void MainMenu()
    {
        AudioManager._Instance.adSource[0].volume = 1f;
        AudioManager._Instance.buttonSound();
        Constant.isMoveToLevelSelection = true;

        if (Constant.isAdDisplayOnMainMenu)
        {
            Constant.isAdDisplayOnMainMenu = false;
            Constant.isAdDisplayOnRestart = false;
            AdsNetwork.ShowNonIncentiveAd("unity");
        }
        Application.LoadLevel("MainMenu");
    }
    public void OnObjective()
    {

    }
    /// <summary>
    /// The guarded block runs once per load, so the ad and the RateUsCount step happen once.
    /// RateUsCount is not reset in Awake, so it counts across reloads, and the prompt opens when it
    /// reaches 2 unless "RateUs" is "yes".
    /// </summary>
    public void OnComplete()
    {
        if (!Constant.isGameComplete)
        {
            Constant.isGameComplete = true;
            Constant.RateUsCount += 1;
            AdsNetwork.ShowNonIncentiveAd("unity");
            if (Constant.RateUsCount == 2 && PlayerPrefs.GetString("RateUs") != "yes")
            {
                RateDialog.SetActive(true);
            }
        }
        AudioManager._Instance.adSource[0].volume = 0f;
        InforDisplay();
        SetTimeScale();
        congratxPanel.SetActive(true);
        gCompletePanel.SetActive(true);
        // Slevel is the level just played and Clevel the highest unlocked. Example: finishing
        // level 3 with 3 unlocked saves 4, while replaying level 2 with 3 unlocked only rewrites
        // the current level as 2.
        Slevel = PlayerPrefs.GetInt(Constant._CurrentLevel);
        Clevel = PlayerPrefs.GetInt(Constant._LevelCompleted);
        if (Clevel == Slevel)
        {
            if (Clevel <= 14)
            {
                Clevel = Clevel + 1;
                PlayerPrefs.SetInt(Constant._LevelCompleted, Clevel);
            }
            else
            {
                levelName = "MainMenu";
            }
        }
        else
        {
            PlayerPrefs.SetInt(Constant._CurrentLevel, Slevel);
        }
    }

    public void OnFail()
    {
        // The guard keeps the freeze and the ad to one per load; the volume, payout and panels run
        // on every call.
        if (!Constant.isLevelFail)
        {
            Constant.isLevelFail = true;
            Invoke("SetTimeScale", 0f);
            AdsNetwork.ShowNonIncentiveAd("unity");
        }
        AudioManager._Instance.adSource[0].volume = 0f;
        InforDisplay();
        congratxPanel.SetActive(true);
        gFailPanel.SetActive(true);
    }

    public void NextLevel()
    {
        AudioManager._Instance.buttonSound();
        // Uses the levelNo read in Start, so finishing level 4 stores 5 before the selection scene
        // loads.
        Slevel = levelNo + 1;
        PlayerPrefs.SetInt(Constant._CurrentLevel, Slevel);
        Debug.Log("The Selected Value is==" + Slevel);
        Application.LoadLevel("Level Selection");
    }
    void CalculateTime()
    {
        // Example: 125 s left gives Minutes 2.08 and Seconds 5, shown as "2:5" because seconds are
        // not zero-padded.
        Minutes = (totalTime / 60);
        Hours = (Minutes / 60);
        Seconds = totalTime % 60;
    }
    public void OkButton()
    {
        AudioManager._Instance.buttonSound();
    }
    void SetTimeScale()
    {
        Time.timeScale = 0f;
        // Mutes the AudioSource on the object named "As" only when such an object is found.
        if (GameObject.Find("As"))
        {
            GameObject.Find("As").GetComponent<AudioSource>().volume = 0f;
        }
    }

    void InforDisplay()
    {
        // Pays 300 per kill, added to the saved cash. Example: 7 kills pays 2100. The time label
        // shows timeText as of the last Update.
        float earnedCoins = Constant.killEnemy * 300;
        PlayerPrefs.SetFloat(Constant._Cash, PlayerPrefs.GetFloat(Constant._Cash) + earnedCoins);
        // infoLbl needs at least three entries, and each entry is null-checked before use.
        if (infoLbl[0])
        {
            infoLbl[0].text = Constant.killEnemy.ToString();
        }
        if (infoLbl[1])
        {
            infoLbl[1].text = timeText;
        }
        if (infoLbl[2])
        {
            infoLbl[2].text = "$ " + earnedCoins.ToString();
        }
    }
}
