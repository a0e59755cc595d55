/*
 * Sets the ship animator's Power flag while the player is inside its power-control trigger and
 * clears it on exit.
 */
using UnityEngine;

public class ShipBlueprint : MonoBehaviour {

	Animator anim;

	void Awake(){
		anim = GetComponent<Animator> ();
	}

	public void OnPowerControlTriggerEnter (Collider2D other) {
		if(other.CompareTag("Player")){
			anim.SetBool ("Power", true);
		}
	}

	public void OnPowerControlTriggerExit (Collider2D other) {
		if(other.CompareTag("Player")){
			anim.SetBool ("Power", false);
		}
	}
}
