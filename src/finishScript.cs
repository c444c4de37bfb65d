using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;

/// <summary>
/// Ends a level by timer or by collecting every Tin, then awards coins, stars and the next unlock.
/// Arrays are indexed by LevelNo minus 1, so each needs an entry per level.
/// </summary>
public class finishScript : MonoBehaviour {
	string levelname;
	public static bool LevelDone;  //This is the bool that ll tell that the level is completed
	public GameObject LevelCompleted;  //This is canvas that ll be shown when the level is completed
	public GameObject RateUsPanel;
	public GameObject GameOver;  //This is the canvas that ll be shown when the player ll miss any TIN
	public static int TimesPlayed;  //This ll count how many times the player has played
    int levelNo;
    int noOfLevelsUnlocked;
    int chapterNo;

    public int[] CountDown;  //This ll count down that how many Tins the player has to pass
	public int[]	Reward;
	public Text coinText;
	public float[] TimesForMissions;  //This the time ll ll get to complete the level 
	public float Timer = 0; 
	public static bool Ifgameover;		//This bool tells that the game has ended or not
	public GameObject abu;
	public Text Distance;  //This tells the much distance that thye player has cleared
	public GameObject[] stars;
	int totalstarstoshow = 1;
	int starIndex;

    public Image TimeSlider;
	
	void Start () {
        // LevelNo of 1 reads index 0; a LevelNo above the array length throws here.
        Timer=TimesForMissions[PlayerPrefs.GetInt("LevelNo", 1) - 1];
		// Starts a self-rescheduling tick that removes 0.1 seconds every 0.1 seconds until time
		// runs out or the level is done.
		Invoke("TimeCountDown",0);
		LevelDone=false;
		Ifgameover=false;
        levelNo = PlayerPrefs.GetInt("LevelNo", 1);
        chapterNo = PlayerPrefs.GetInt("ChapterNo", 1);
        noOfLevelsUnlocked = PlayerPrefs.GetInt("NoOfLevelsUnlocked"+chapterNo,1);
		levelname = Application.loadedLevelName; 
		if(Advertisement.isSupported)
		{
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
		}
		 if(GoogleAnalytics.instance)

		{
			GoogleAnalytics.instance.LogScreen("Playing "+levelname);        

		} 
		AdmobAd.Instance().LoadInterstitialAd(true); 
        
	}

    void  TimeCountDown(){
		if(Timer>0 && LevelDone==false){
			
			Invoke("TimeCountDown",0.1f);
			Timer-=0.1f;
		}
	}
	
	// Update is called once per frame
	void  Update () {

        if (Timer > 0) {

			// Fill goes from 1 at start down toward 0, e.g. 15 of 30 seconds left gives 0.5.
			TimeSlider.fillAmount=Timer/TimesForMissions[PlayerPrefs.GetInt("LevelNo", 1)-1];
		}
		else{
			
			// Once Timer reaches 0 this is set on every frame, even after LevelDone.
			Ifgameover=true;
			
		}
		// The activeInHierarchy check makes this branch run once, so ShowAds is queued once.
		if(LevelDone==true && LevelCompleted.gameObject.activeInHierarchy==false){ //If the players passes the level requirenment
			abu.gameObject.SetActive(false);
			LevelCompleted.gameObject.SetActive(true);
			TimeSlider.gameObject.transform.parent.gameObject.SetActive(false);	
            Invoke("ShowAds", 0.1f);

        }
		
		if(Ifgameover==true && GameOver.gameObject.activeInHierarchy==false){  //if the player misses any Tin

			abu.gameObject.SetActive(false);
			GameOver.gameObject.SetActive(true);
			TimeSlider.gameObject.transform.parent.gameObject.SetActive(false);	
            Invoke("ShowAds", 0.1f);

        }
		
		
	} void OnTriggerEnter(Collider col){
		if(col.tag=="Tin"){
			col.gameObject.SetActive(false);
			// Decrements the shared array entry, so the count stays reduced if this object is
			// reused without reloading.
			CountDown[PlayerPrefs.GetInt("LevelNo", 1)-1]	-=1;

			if(CountDown[PlayerPrefs.GetInt("LevelNo", 1)-1]==0){
				LevelDone=true;
				TimeSlider.gameObject.transform.parent.gameObject.SetActive(false);

				abu.gameObject.SetActive(false);
				
					
				coinText.text=string.Empty+Reward[PlayerPrefs.GetInt("LevelNo", 1)-1];
				PlayerPrefs.SetInt("coinscount", PlayerPrefs.GetInt("coinscount",0)+Reward[PlayerPrefs.GetInt("LevelNo", 1)-1]);


				// Stars come from time left. With 30 seconds: under 10 left gives 1, under 20
				// gives 2, otherwise 3.
				if(Timer<TimesForMissions[PlayerPrefs.GetInt("LevelNo", 1)-1]/3)	
				{
					totalstarstoshow=1;
					// Only a better result overwrites the saved star count.
					if(totalstarstoshow>PlayerPrefs.GetInt("starsforlevel"+PlayerPrefs.GetInt("LevelNo", 1)+"chapter"+chapterNo,0))
					{
						Debug.Log(totalstarstoshow);
					 PlayerPrefs.SetInt("starsforlevel"+PlayerPrefs.GetInt("LevelNo", 1)+"chapter"+chapterNo,totalstarstoshow);
					}
					Invoke("ShowStars",0.5f);
				}
				else if(Timer<TimesForMissions[PlayerPrefs.GetInt("LevelNo", 1)-1]-TimesForMissions[PlayerPrefs.GetInt("LevelNo", 1)-1]/3)	
				{
					totalstarstoshow=2;
					if(totalstarstoshow>PlayerPrefs.GetInt("starsforlevel"+PlayerPrefs.GetInt("LevelNo", 1)+"chapter"+chapterNo,0))
					{
						Debug.Log(totalstarstoshow);
					 PlayerPrefs.SetInt("starsforlevel"+PlayerPrefs.GetInt("LevelNo", 1)+"chapter"+chapterNo,totalstarstoshow);
					}
					Invoke("ShowStars",0.5f);
				}
				else{
					totalstarstoshow=3;
					if(totalstarstoshow>PlayerPrefs.GetInt("starsforlevel"+PlayerPrefs.GetInt("LevelNo", 1)+"chapter"+chapterNo,0))
					{
						Debug.Log(totalstarstoshow);
						 PlayerPrefs.SetInt("starsforlevel"+PlayerPrefs.GetInt("LevelNo", 1)+"chapter"+chapterNo,totalstarstoshow);
					}
					Invoke("ShowStars",0.5f);
				}


                // Unlocks the next level only when playing the newest unlocked level, so replays
                // don't unlock further.
                if (levelNo == noOfLevelsUnlocked) {
                    noOfLevelsUnlocked = noOfLevelsUnlocked + 1;
                    PlayerPrefs.SetInt("NoOfLevelsUnlocked" + chapterNo, noOfLevelsUnlocked);
                }
            }
        }
				
	}
	/// <summary>
	/// For 2 or 3 stars, shows one star every 0.5 seconds until starIndex reaches the count. Needs
	/// at least three entries in stars.
	/// </summary>
	private void ShowStars(){
		if(totalstarstoshow==1)	
		{
			stars[starIndex].SetActive(true);
		}
		if(totalstarstoshow==2 && starIndex<2)
		{

			stars[starIndex].SetActive(true);
			starIndex+=1;
			Invoke("ShowStars",0.5f);
		}
		
		if(totalstarstoshow==3 && starIndex<3)
		{
			stars[starIndex].SetActive(true);
			starIndex+=1;
			Invoke("ShowStars",0.5f);
			
		}
		
	}

    private void ShowAds()
    {
        // Range with ints excludes 8, so 3 comes up one time in eight and tries Unity Ads first.
        int chances = UnityEngine.Random.Range(0, 8);
        if (chances == 3)
        {
            if (Advertisement.IsReady() && Advertisement.isInitialized)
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

        else
        {

            AdmobAd.Instance().ShowInterstitialAd();
            AdmobAd.Instance().LoadInterstitialAd(true);

        }
    }
	
}
