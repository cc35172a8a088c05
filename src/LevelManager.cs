/*
 * Drives the level selection screen. Start reads how many levels are unlocked and hides that many
 * lock and highlight images. OnClickLevel saves a chosen unlocked level as current, or briefly
 * shows the locked dialog. NextButton shows the loading panel, requests an ad and loads the play
 * scene 1.2 s later. The arrows page through four groups in levelObj, tracked by levelCount.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public GameObject dialog, loading;
    public GameObject[] level;
    public GameObject[] lockImg;
    public GameObject[] replaceImage;
    int selectedLevel;
    int unLockCount;
    public GameObject LeftArrow, RightArrow;
    int levelCount = 0;
    public GameObject[] levelObj;
    void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {
        // The play scene can leave timeScale at 0, and the Invoke delays below run on scaled time,
        // so it is reset here.
        Time.timeScale = 1.0f;
        unLockCount = PlayerPrefs.GetInt(Constant._LevelCompleted);
        dialog.SetActive(false);
        loading.SetActive(false);
        // Example: with 3 unlocked, indices 0 to 2, which are levels 1 to 3, lose their lock;
        // lockImg and replaceImage need at least that many entries.
        for (int i = 0; i < unLockCount; i++)
        {
            lockImg[i].SetActive(false);
            replaceImage[i].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnLeftArrowClick()
    {
        AudioManager._Instance.buttonSound1();
        // Pages run from 0 to 3: the left arrow moves up and the right arrow moves back down.
        if (levelCount < 3)
        {
            LevelDisable();
            levelCount = levelCount + 1;
            levelObj[levelCount].SetActive(true);
        }
    }

    public void OnRightArrow()
    {
        AudioManager._Instance.buttonSound1();
        if (levelCount >= 1)
        {
            LevelDisable();

            levelCount = levelCount - 1;
            levelObj[levelCount].SetActive(true);
        }
    }
    void LevelDisable()
    {
        // The bound is fixed at 4, so levelObj needs at least four entries.
        for (int i = 0; i < 4; i++)
        {
            levelObj[i].SetActive(false);
        }
    }

    public void OnClickLevel(int val)
    {
        // Every highlight is cleared first, so at most one shows; replaceImage must be as long as
        // level.
        for (int i = 0; i < level.Length; i++)
        {
            replaceImage[i].SetActive(false);
        }
        // val is 1-based. Example: with 3 unlocked, val 3 is saved and highlights replaceImage[2],
        // while val 4 opens the dialog.
        if (val <= unLockCount)
        {
            selectedLevel = val;
            AudioManager._Instance.buttonSound1();
            PlayerPrefs.SetInt(Constant._CurrentLevel, val);
            replaceImage[selectedLevel - 1].SetActive(true);
        }
        else
        {
            ShowDialog();
            AudioManager._Instance.buttonSound();
        }
    }
    public void NextButton()
    {
        AudioManager._Instance.buttonSound();
        loading.SetActive(true);
        AdsNetwork.ShowNonIncentiveAd("chartboost");
        Invoke("loadScene", 1.2f);
    }
    public void BackButton()
    {
        AudioManager._Instance.buttonSound();
        SceneManager.LoadScene("Weapon Selection");
    }

    void ShowDialog()
    {
        dialog.SetActive(true);
        // The dialog closes itself after 1 s; Ok closes it sooner.
        Invoke("HideDialog", 1.0f);
    }
    void HideDialog()
    {
        dialog.SetActive(false);
    }

    public void Ok()
    {
        dialog.SetActive(false);
    }

    void loadScene()
    {
        SceneManager.LoadScene("Level1");
    }

}
