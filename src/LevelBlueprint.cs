/*
 * Defines the overridable hooks that level scripts use for 2D and 3D trigger and collision events
 * and for start and enable notices. Contact hooks take a CollisionInfoStruct pair, and mStart and
 * mOnEnable take the calling object. By default the enter and exit hooks, mStart and mOnEnable
 * only write a log line when debug is set, and the stay hooks do nothing. Subclasses override the
 * hooks they need and call base only if they want that logging.
 */
using UnityEngine;

/// <summary>
/// Holds the two objects of one contact. Subclasses read go1 as the trigger or collider the event
/// came from, and go2 as the object that touched it.
/// </summary>
[System.Serializable]
public class CollisionInfoStruct
{
	public CollisionInfoStruct(GameObject a, GameObject b)
	{
		go1 = a;
		go2 = b;
	}
	public GameObject go1;
	public GameObject go2;
}

public abstract class LevelBlueprint :MonoBehaviour {

	/// <summary>
	/// When true, the logging hooks read go1.name, go2.name or goCaller.name, so a null there would
	/// throw.
	/// </summary>
	public bool debug = false;

	public virtual void mOnTriggerEnter2D(CollisionInfoStruct info) {
		if(debug)
			Debug.Log("Received: OnTriggerEnter2D from: " + info.go1.name + " Collider gameobject is: " + info.go2.name);
	}

	/// <summary>
	/// Stay hooks are empty and log nothing, even with debug on.
	/// </summary>
	public virtual void mOnTriggerStay2D(CollisionInfoStruct info) {
	}

	public virtual void mOnTriggerExit2D(CollisionInfoStruct info) {
		if(debug)
			Debug.Log("Received: OnTriggerExit2D from: " + info.go1.name + " Collider gameobject is: " + info.go2.name);
	}

	public virtual void mOnCollisionEnter2D(CollisionInfoStruct info) {
		if(debug)
			Debug.Log("Received: mOnCollisionEnter2D from: " + info.go1.name + " Collider gameobject is: " + info.go2.name);
	}

	public virtual void mOnCollisionStay2D(CollisionInfoStruct info) {
	}

	public virtual void mOnCollisionExit2D(CollisionInfoStruct info) {
		if(debug)
			Debug.Log("Received: mOnCollisionExit2D from: " + info.go1.name + " Collider gameobject is: " + info.go2.name);
	}

	public virtual void mOnTriggerEnter(CollisionInfoStruct info) {
		if(debug)
			Debug.Log("Received: OnTriggerEnter from: " + info.go1.name + " Collider gameobject is: " + info.go2.name);
	}

	public virtual void mOnTriggerStay(CollisionInfoStruct info) {
	}

	public virtual void mOnTriggerExit(CollisionInfoStruct info) {
		if(debug)
			Debug.Log("Received: OnTriggerExit from: " + info.go1.name + " Collider gameobject is: " + info.go2.name);
	}

	public virtual void mOnCollisionEnter(CollisionInfoStruct info) {
		if(debug)
			Debug.Log("Received: mOnCollisionEnter from: " + info.go1.name + " Collider gameobject is: " + info.go2.name);
	}

	public virtual void mOnCollisionStay(CollisionInfoStruct info) {
	}

	public virtual void mOnCollisionExit(CollisionInfoStruct info) {
		if(debug)
			Debug.Log("Received: mOnCollisionExit from: " + info.go1.name + " Collider gameobject is: " + info.go2.name);
	}

	/// <summary>
	/// Receives the calling object rather than a contact pair, so a subclass can tell which object
	/// started.
	/// </summary>
	public virtual void mStart(GameObject goCaller) {
		if(debug)
			Debug.Log("Received: mStart from: " + goCaller.name);
	}

	public virtual void mOnEnable(GameObject goCaller) {
		if(debug)
			Debug.Log("Received: mEnable from: " + goCaller.name);
	}
}
