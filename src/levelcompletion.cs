using UnityEngine;

public class levelcompletion : MonoBehaviour {

	public GameObject levelcomplete;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider col){
		if (col.gameObject.tag == "player") {
			// Stores one more than the current life count for the next load.
			PlayerPrefs.SetInt("Living",ballscript.LifeCount+1);
			levelcomplete.gameObject.SetActive(true);
		}

	}
	public void restart(){
					
		
		Application.LoadLevel (Application.loadedLevel);
		// Resets timeScale after the load request, since LoadLevel finishes the switch later.
		Time.timeScale = 1;
	}
}
