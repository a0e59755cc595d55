/*
 * Pooled projectile that flies straight along its local right axis. On contact it damages the
 * player through PlayerBlueprint.TakeDamage, and it returns to the pool when it hits a listed
 * object or leaves the main boundary.
 */
using UnityEngine;

[RequireComponent (typeof(Rigidbody2D))]
public class Projectile : MonoBehaviour {

	public Transform explosionEffect;
	public float speed;
	public float damage;

	PlayerBlueprint pbp;

	void Awake(){
		pbp = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerBlueprint> ();
	}

	void OnSpawned () {
		GetComponent<Rigidbody2D> ().velocity = transform.right * speed;
	}

	void OnTriggerEnter2D(Collider2D other){
		// Any of these tags ends the shot with an explosion, but only Player takes damage.
		if(other.CompareTag("Player") || other.CompareTag("Asteroid") || other.CompareTag("Debris") || other.CompareTag("Debris_no_damage") || other.CompareTag("Ship")){
			if(other.CompareTag("Player")){
				pbp.TakeDamage (damage);
			}

			PoolManager.Instance.Spawn (explosionEffect, transform.position, Quaternion.identity);
			PoolManager.Instance.Despawn (transform);
		}
	}

	void OnTriggerExit2D(Collider2D other){
		if(other.CompareTag("MainBoundary")){
			PoolManager.Instance.Despawn (transform);
		}
	}

	public void OnDrawGizmosSelected(){
		Gizmos.DrawLine (transform.position, transform.position + transform.right * speed);
	}
}
