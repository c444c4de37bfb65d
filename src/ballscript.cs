using UnityEngine;

/// <summary>
/// The player's ball: takes its life count from the last finish and ends the game in water.
/// </summary>
public class ballscript : MonoBehaviour {
	public static int LifeCount;

	void Start () {
		LifeCount = PlayerPrefs.GetInt("Living", 0);
	}

	void OnTriggerEnter (Collider col) {
		if (col.tag == "water") {
			gameOver.GameIsOver = true;
		}
	}
}
