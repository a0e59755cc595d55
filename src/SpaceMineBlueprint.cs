/*
 * Mine that, on detecting the player, turns toward them over rotationDuration seconds and then
 * chases them, with speed ramping up over timeToReachMaxSpeed. When its payload touches the
 * player, an asteroid or debris, it pushes and damages everything in range on the listed layers
 * and destroys itself. Losing the target stops both the turn and the chase; seeking is the flag
 * shared between the coroutine and Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class SpaceMineBlueprint : MonoBehaviour {
	public float velocity;
	Transform target;
	bool seeking;
	Animator anim;
	float angle;
	public float areaOfEffectRadius;
	public float explosionForce;
	public Transform explosionEffect;
	public LayerMask[] damageableLayer;
	public float timeToReachMaxSpeed;
	public float payloadDmg = 20f;
	float t;

	public float rotationDuration = 2f;

	PlayerBlueprint playerBP;

	void Awake(){
		anim = GetComponent<Animator> ();
	}

	void Start(){
		playerBP = PlayerBlueprint.Instance;
	}

	public void PlayerDetected(Collider2D other){
		// Ignored while already chasing; the chase itself starts only when ProceduralRotation
		// finishes.
		if(other.CompareTag("Player") && !seeking){
			MasterAudio.PlaySoundAndForget ("Violet_UI_MapScreen_In");
			target = other.transform;
			anim.SetBool ("activate", true);
			angle = MyMacro.GetSignedAngle ((Vector2)transform.position, (Vector2)target.position);
			StartCoroutine (ProceduralRotation (transform.rotation, Quaternion.AngleAxis (angle, Vector3.forward), rotationDuration, rotationDuration));
			// Restarts the speed ramp so each chase begins from rest.
			t = 0;
		}
	}

	public void PayloadCollided(Collider2D other){
		if(other.CompareTag("Player") || other.CompareTag("Asteroid") || other.CompareTag("Debris")) {
			MasterAudio.PlaySoundAndForget ("Violet_SFX_Asteroid_Small_07");
			//apply damage force.
			
			List<Collider2D> hit = new List<Collider2D>();
			// Each mask is queried separately, so a collider matched by several masks can appear
			// more than once in hit.
			for(int i = 0; i < damageableLayer.Length; i++){
				hit.AddRange(Physics2D.OverlapCircleAll (transform.position, areaOfEffectRadius, damageableLayer[i]));
			}
			
			// A body reached through several colliders or listed layers is pushed and damaged once.
			HashSet<Rigidbody2D> bodies = new HashSet<Rigidbody2D>();
			for (int i = 0; i < hit.Count; i++) {
				Rigidbody2D body = hit[i].GetComponentInParent<Rigidbody2D>();
				if (!bodies.Add(body))
					continue;
				ExplosionForce2D.AddExplosionForce(body, explosionForce, transform.position, areaOfEffectRadius);
				if(hit[i].CompareTag("Player")){
					// Player damage is payloadDmg scaled by the explosion ratio for the player's
					// distance from the mine.
					playerBP.TakeDamage(ExplosionForce2D.GetExplosionRatio(hit[i].transform.position, transform.position, areaOfEffectRadius) * payloadDmg);
				}
			}
			
			PoolManager.Instance.Spawn (explosionEffect, transform.position, Quaternion.identity);
			Destroy (gameObject);
		}
	}

	public void OnDrawGizmosSelected(){
		Gizmos.DrawWireSphere (transform.position, areaOfEffectRadius);
	}

	public void SomethingEscapedRange(Collider2D other){
		// Compares tags rather than objects, so any object with the target's tag leaving range
		// cancels the chase.
		if (target && other.CompareTag (target.tag)) {
			Debug.Log (gameObject.name + " has lost contact with target.");
			MasterAudio.PlaySoundAndForget ("Violet_UI_MapScreen_Out");
			// Stops a turn still under way, so it does not start the chase after the target left.
			StopAllCoroutines ();
			seeking = false;
			anim.SetBool ("activate", false);
		}
	}

	void Update () {
		if (seeking) {
			//accelerate over time
			t += Time.deltaTime;

			// Speed grows linearly, then stays flat: with velocity 6 and timeToReachMaxSpeed 2,
			// the mine moves at 3 after one second and at 6 from two seconds on.
			if (t > timeToReachMaxSpeed) {
				t = timeToReachMaxSpeed;
			}

			angle = MyMacro.GetSignedAngle ((Vector2)transform.position, (Vector2)target.position);
			transform.rotation = Quaternion.AngleAxis (angle, Vector3.forward);
			GetComponent<Rigidbody2D> ().velocity = transform.right * velocity * t/timeToReachMaxSpeed;

		}
	}

	IEnumerator ProceduralRotation(Quaternion start, Quaternion end, float t, float timeLength){
		while (t>0) {
			t -= Time.deltaTime;
			// The fraction done is (timeLength - t) / timeLength; with 2 seconds, the turn is a
			// quarter complete after 0.5 s.
			transform.rotation = Quaternion.Slerp (start, end, (timeLength -t)/timeLength);
			yield return new WaitForEndOfFrame ();
		}
		// Seeking turns on only after the rotation ends; a lost target stops the rotation first.
		seeking = true;
		yield return null;
	}
}
