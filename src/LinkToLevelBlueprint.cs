/*
 * Relays this object's 2D trigger, 2D collision and enable callbacks to UnityEvents wired in the
 * inspector, passing along the other collider or collision.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class LinkToLevelBlueprint : MonoBehaviour
{
	#region
	/// <summary>
	/// Concrete subclasses give the generic events a non-generic type that the Unity serializer can
	/// store and draw.
	/// </summary>
	[System.Serializable]
	public class TriggerEvent : UnityEvent<Collider2D>
	{

	}

	[System.Serializable]
	public class CollisionEvent : UnityEvent<Collision2D>
	{

	}

	[System.Serializable]
	public class BehaviourEvent : UnityEvent
	{

	}
	#endregion

	#region
	/// <summary>
	/// Initialized here so Invoke has an event to call even when nothing is wired.
	/// </summary>
	[SerializeField]
	TriggerEvent m_OnTriggerEnter = new TriggerEvent();
	[SerializeField]
	TriggerEvent m_OnTriggerStay = new TriggerEvent();
	[SerializeField]
	TriggerEvent m_OnTriggerExit = new TriggerEvent();
	[SerializeField]
	CollisionEvent m_OnCollisionEnter = new CollisionEvent();
	[SerializeField]
	CollisionEvent m_OnCollisionStay = new CollisionEvent();
	[SerializeField]
	CollisionEvent m_OnCollisionExit = new CollisionEvent();
	[SerializeField]
	BehaviourEvent m_OnEnable = new BehaviourEvent();
	#endregion

	void OnTriggerEnter2D(Collider2D other)
	{
		m_OnTriggerEnter.Invoke(other);
	}
	void OnTriggerStay2D(Collider2D other)
	{
		m_OnTriggerStay.Invoke(other);
	}
	void OnTriggerExit2D(Collider2D other)
	{
		m_OnTriggerExit.Invoke(other);
	}
	void OnCollisionEnter2D(Collision2D other)
	{
		m_OnCollisionEnter.Invoke(other);
	}
	void OnCollisionStay2D(Collision2D other)
	{
		m_OnCollisionStay.Invoke(other);
	}
	void OnCollisionExit2D(Collision2D other)
	{
		m_OnCollisionExit.Invoke(other);
	}
	/// <summary>
	/// Fires on every enable, not just the first.
	/// </summary>
	void OnEnable()
	{
		m_OnEnable.Invoke();
	}

}
