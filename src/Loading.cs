using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{
    AsyncOperation async;
    public string sceneName = "Level1";
    bool fading;
    void Start()
    {
        StartCoroutine(LoadScene());
    }
    IEnumerator LoadScene()
    {
        // An empty sceneName starts no load.
        if (sceneName == string.Empty)
            yield break;
        async = Application.LoadLevelAsync(sceneName);
        // The scene loads in the background but does not activate until SwitchScene allows it.
        async.allowSceneActivation = false;
        Debug.Log("start loading");
        yield return async;
    }
    void SwitchScene()
    {
        Debug.Log("switching");
        if (async != null)
        {
            async.allowSceneActivation = true;
        }
    }
    void Update()
    {
        Debug.Log("chummi...");
        // async is set in Start before the first Update unless sceneName is empty. isDone stays
        // false while activation is held, so a load that has reached 0.9 counts as loaded. fading
        // keeps the switch to a single call.
        if (async != null && async.progress >= 0.9f)
        {
            Debug.Log("done loading");
            if (!fading)
            {
                Debug.Log("done loading");
                fading = true;
                SwitchScene();
            }
        }
    }
}
