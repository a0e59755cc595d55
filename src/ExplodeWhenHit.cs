/*
 * Arms on first contact with a Player collider and plays a cue and animation. One second later it
 * blasts everything on the listed layers within the radius, damages the player by distance and
 * removes itself.
 */
using UnityEngine;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class ExplodeWhenHit : MonoBehaviour 
{
	public float payloadDmg = 20;
	public string targetTag;
	public float areaOfEffectRadius;
	public float explosionForce;
	public Transform explosionEffect;
	private PlayerBlueprint playerBP;
	public LayerMask[] damageableLayer;
	/// <summary>
	/// Set on the first Player hit so that later contacts during the one-second fuse don't schedule
	/// another blast.
	/// </summary>
	private bool activated;

	void Start()
	{
		playerBP = PlayerBlueprint.Instance;
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		if(other.collider.tag == "Player" && !activated)
		{
			MasterAudio.PlaySoundAndForget("Violet_UI_MapScreen_In");

			activated = true;
			GetComponent<Animator>().SetBool("Activate",true);

			Invoke("BOOM", 1);
		}
	}

	void BOOM(){
		Debug.Log("BOOM!");
		MasterAudio.PlaySoundAndForget("Violet_SFX_Asteroid_Small_07");

		List<Collider2D> hits = new List<Collider2D>();
		for (int i = 0; i < damageableLayer.Length; i++)
		{
			hits.AddRange(Physics2D.OverlapCircleAll(transform.position,areaOfEffectRadius,damageableLayer[i]));
		}

		// A body reached through several colliders or listed layers is pushed and damaged once.
		HashSet<Rigidbody2D> bodies = new HashSet<Rigidbody2D>();
		for (int i = 0; i < hits.Count; i++){
			Rigidbody2D body = hits[i].GetComponentInParent<Rigidbody2D>();
			if (!bodies.Add(body))
				continue;
		    ExplosionForce2D.AddExplosionForce(body,explosionForce,transform.position,areaOfEffectRadius);
			if(hits[i].CompareTag("Player"))
			{
				// Damage falls off linearly, measured from the collider's transform: radius 5 and
				// distance 2 give a ratio of 0.6, so a payload of 20 deals 12.
				playerBP.TakeDamage(ExplosionForce2D.GetExplosionRatio(hits[i].transform.position, transform.position, areaOfEffectRadius) * payloadDmg);
			}
		}

		PoolManager.Instance.Spawn(explosionEffect,transform.position,Quaternion.identity);

		// Only the effect comes from the pool; the bomb itself is destroyed.
		Destroy(gameObject);
	}

	public void OnDrawGizmosSelected()
	{
		Gizmos.DrawWireSphere(transform.position,areaOfEffectRadius);
	}
}
