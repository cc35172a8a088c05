/*
 * Sets up the scene for the saved current level. Awake claims the static Instance and deactivates
 * every level object and bomb. Start activates only the current level's object and moves the
 * player to that level's spawn point. It then turns the camera's look rotation to the spawn's yaw
 * and sets the player's hit points by level band. GameController later reads BombObj through
 * Instance.
 */
using UnityEngine;

public class PlayerInitlize : MonoBehaviour
{


    public GameObject fpsPlayer, fpsCamera;
    public GameObject[] level;
    public GameObject[] playerPos;
    public GameObject[] BombObj;
    public static PlayerInitlize Instance;
    int levelNo;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        // The loop is bounded by level.Length, so BombObj must be at least as long.
        for (int i = 0; i < level.Length; i++)
        {
            level[i].SetActive(false);
            BombObj[i].SetActive(false);
        }
    }
    void Start()
    {


        levelNo = PlayerPrefs.GetInt(Constant._CurrentLevel);
        // A stored 0 skips placement, but the hit point chain still runs and lands in the last
        // branch.
        if (levelNo != 0)
        {
            level[levelNo-1].SetActive(true);
            Debug.Log("Object ----"+level[levelNo-1].name);
            fpsPlayer.transform.position = playerPos[levelNo-1].transform.position;
            // Only the Y angle is kept, so the camera starts level, facing the spawn's direction.
            Vector3 angle = new Vector3(0,playerPos[levelNo-1].transform.eulerAngles.y,0);
            fpsCamera.GetComponent<SmoothMouseLook>().originalRotation.eulerAngles = angle;
        }
        // Levels 1 to 5 give 150 hit points, 6 to 10 give 200, and any other value, 0 included,
        // gives 250.
        if (levelNo > 0 && levelNo <= 5)
        {
            fpsPlayer.GetComponent<FPSPlayer>().hitPoints = 150f;
            fpsPlayer.GetComponent<FPSPlayer>().maximumHitPoints = 150f;
        }
        else if (levelNo > 5 && levelNo <= 10)
        {
            fpsPlayer.GetComponent<FPSPlayer>().hitPoints = 200f;
            fpsPlayer.GetComponent<FPSPlayer>().maximumHitPoints = 200f;
        }
        else
        {
            fpsPlayer.GetComponent<FPSPlayer>().hitPoints = 250f;
            fpsPlayer.GetComponent<FPSPlayer>().maximumHitPoints = 250f;
        }
        

    }



    void Update()
    {

    }
}
