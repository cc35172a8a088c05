/*
 * Runs the main menu. Start resets the time scale and copies the chosen developer enum into a
 * shared name string, which the More button later compares to pick a link. Escape opens the exit
 * panel and shows an ad. Yes quits and No hides the panel. Play shows one ad network the first
 * time, and another after that, using a saved flag, then loads the weapon scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class mmManager : MonoBehaviour {
	void Start(){
		// Restores normal time in case an earlier scene left the game paused.
		Time.timeScale = 1;
		if (dName == developer.Privelin) {
			Constant._dName = "Privelin";

		} else if (dName == developer.Galvodex) {
			
			Constant._dName = "Galvodex";

		} else if (dName == developer.Torteren) {

			Constant._dName = "Torteren";

		}
	}
	void Update(){
	if (Input.GetKeyDown (KeyCode.Escape)) {
		// Checking the panel first stops repeated Escape presses from showing more ads while it is
		// open.
		if (!exit.activeSelf) {
						exit.SetActive (true);

						AdsNetwork.ShowNonIncentiveAd ("unity");
				}
		}

	}
	public void _OnButtonPress(GameObject obj){
		switch (obj.name) {
		case"Play":
			AudioManager._Instance.buttonSound ();
			// GetInt returns 0 for a missing key, so the first Play after a fresh install or a
			// quit takes this branch.
			if (PlayerPrefs.GetInt ("AAMDA") == 0) {
						
						AdsNetwork.ShowNonIncentiveAd ("unity");
						PlayerPrefs.SetInt ("AAMDA", 1);
				}else{
					
					AdsNetwork.ShowNonIncentiveAd ("admob");
			}
			SceneManager.LoadScene ("Weapon Selection");

			break;
		case"More":
			AudioManager._Instance.buttonSound ();
			// This depends on Start having set the name. With no match, nothing opens.
			if(Constant._dName=="Galvodex"){

				Application.OpenURL (Constant.GalvodexURLMoreApp_Android);
				Debug.Log ("Galvodex Games link Android");	
			}else if(Constant._dName=="Torteren"){
				
				Application.OpenURL (Constant.TorterenURLMoreApp_Android);
				Debug.Log ("Torteren Games link Android");	
			}else if(Constant._dName=="Privelin"){
				
				Application.OpenURL (Constant.PrivelinURLMoreApp_Android);
				Debug.Log ("Privelin Games link Android");	
			}
		break;
		case"Setting":
			AudioManager._Instance.buttonSound ();

		break;
		case "Yes":
			Application.Quit ();
			AudioManager._Instance.buttonSound ();

			break;
		case "No":
			exit.SetActive (false);
			AudioManager._Instance.buttonSound ();

			break;
		case "FreeCoins":
			AudioManager._Instance.buttonSound ();

			break;
		}
		
	}
	void OnApplicationQuit()
	{
		// Clearing the flag lets the next launch's first Play use the first ad network again.
		PlayerPrefs.SetInt ("AAMDA", 0);
	}
	public enum developer{
		Galvodex,
		Torteren,
		Privelin
	}
	public developer dName;
	public GameObject exit;
}
