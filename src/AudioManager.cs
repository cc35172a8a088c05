using UnityEngine;

/// <summary>
/// Background music and click sounds. Its object sits in the first scene and is kept across scene
/// loads, since the later scenes hold none.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager _Instance;
    // 0 is the background music, 1 and 2 the two click sounds.
    public AudioSource[] adSource;

    void Awake()
    {
        _Instance = this;
        DontDestroyOnLoad(gameObject);
    }
    public void buttonSound()
    {
        adSource[1].Play();
    }
    public void buttonSound1()
    {
        adSource[2].Play();
    }
}
