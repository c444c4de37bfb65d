/*
 * Cuts the player's rigidbody velocity to 90% on each trigger-stay step in which it has risen
 * since the previous step.
 */
using UnityEngine;

public class frictionlesskarna : MonoBehaviour {
	GameObject player;
	Vector3 startPos;
	Vector3 endPos;
	

	// Use this for initialization
	void Start () {
		player = GameObject.Find ("player");

	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnTriggerStay(Collider other){

		if (other.tag == "player") {
			startPos = other.transform.position;
			if (startPos.y > endPos.y) {

				other.gameObject.GetComponent<Rigidbody> ().velocity = other.gameObject.GetComponent<Rigidbody> ().velocity * 0.9f;
			}
			// Kept for the next step's comparison; it starts at zero and is never reset when the
			// player leaves.
			endPos = startPos;

		}
	}
}
