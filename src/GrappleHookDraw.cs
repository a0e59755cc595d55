/*
 * Draws a red two-point line from the player to a hook point and, while running, pushes this
 * object's Rigidbody2D toward that point every frame. SetHook must run after Start, because Start
 * creates the line.
 */
using UnityEngine;

public class GrappleHookDraw : MonoBehaviour {

	public float startWidth =0.05f;
	public float endWidth = 0.05f;
	
	public float grappleSpeed = 5f;

	LineRenderer line;
	Transform shooter;
	Vector2 target;

	[HideInInspector]
	public bool running;

	// Use this for initialization
	void Start () {
		line = gameObject.AddComponent<LineRenderer> ();
		line.SetWidth (startWidth, endWidth);
		line.SetVertexCount (2);
		line.material.color = Color.red;
		line.enabled = true;
		line.sortingLayerName = "Foreground";

		shooter = GameObject.FindGameObjectWithTag("Player").transform;
		line.SetPosition (0, shooter.position);
		line.SetPosition (1, shooter.position);
	}

	public void SetHook(Vector2 targetPos){
		target = targetPos;
		line.SetPosition (1, targetPos);
		running = true;
	}
	// Update is called once per frame
	void Update () {
		if (running) {
			line.enabled = true;
			line.SetPosition (0, shooter.position);
			// Force grows with distance: a target 4 units away with grappleSpeed 5 gives a force
			// of 20.
			Vector2 force = target - (new Vector2(shooter.position.x, shooter.position.y));

			GetComponent<Rigidbody2D> ().AddForce (force * grappleSpeed, ForceMode2D.Force);
		} else {
			line.enabled = false;
		}
	}
}
