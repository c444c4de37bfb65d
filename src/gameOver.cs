/*
 * Shows the game-over panel two seconds after the static GameIsOver flag is set, calls ShowAds one
 * second in, and mutes all audio two seconds after that; chapter 3 also turns on rain at start.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class gameOver : MonoBehaviour {
	public GameObject GameOverPanel;
	public static bool GameIsOver;
	public GameObject Rain;
	public GameObject bursteffect;
	public AudioSource DieSoundwater;
	public AudioSource DieSound;

	// Use this for initialization
	void Start () {
		// Static, so it keeps its value across scene loads and is reset here each time the scene
		// starts.
		GameIsOver = false;

		switch (PlayerPrefs.GetInt ("ChapterNo", 1)) {
			case 1:
				break;
			case 2:
				break;
			case 3:
				Rain.SetActive (true);
				break;
			
			default:
				break;
		}
	}
	// Update is called once per frame
	void Update () {
		// Stays true until the panel opens two seconds later, so queue waitscreen and ShowAds once.
		if (GameIsOver == true && GameOverPanel.gameObject.activeInHierarchy == false && !IsInvoking("waitscreen")) {
			Invoke("waitscreen",2);
			Invoke("ShowAds",1);

		}	
	}

    private void ShowAds()
    {
        // Queued before the NoAds check, so audio is muted whichever branch runs.
        Invoke("MuteVolume", 2f);

        if (UnityEngine.PlayerPrefs.GetInt("NoAds", 0) == 1)
        {

            // Falls back to the Admob interstitial when Unity Ads is not ready, then loads the
            // next one.
            if (Advertisement.isSupported && Advertisement.IsReady() && Advertisement.isInitialized)
            {

                Advertisement.Show();
                Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
            }
            else
            {
                AdmobAd.Instance().ShowInterstitialAd();
                AdmobAd.Instance().LoadInterstitialAd(true);

            }
        }
    }

    void MuteVolume () {
		AudioListener.volume = 0;
		
	}
	void waitscreen() {
		GameOverPanel.gameObject.SetActive (true);
	}
	
}
