/*
 * Forwards this object's start and enable callbacks, and every 2D and 3D trigger and collision
 * callback, to the scene's LevelBlueprint. Each call wraps this object and the other one in a
 * CollisionInfoStruct. Awake finds the blueprint before OnEnable and Start fire, so the reference
 * is set before any forward.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class SendCollisionMsg : MonoBehaviour
{
    /// <summary>
    /// Serialized, but Awake always replaces it with the blueprint found in the scene.
    /// </summary>
    [SerializeField]
    private LevelBlueprint lbp;

    void Awake()
    {
        this.lbp = GameObject.FindObjectOfType<LevelBlueprint> ();
    }

    void Start()
    {
        lbp.mStart (this.gameObject);
    }

    void OnEnable()
    {
        // Sent on each enable; the first enable comes before mStart.
        lbp.mOnEnable (this.gameObject);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // This object comes first in the pair and the other object second.
        lbp.mOnTriggerEnter2D (new CollisionInfoStruct (this.gameObject, other.gameObject));
    }

    void OnTriggerStay2D(Collider2D other)
    {
        lbp.mOnTriggerStay2D (new CollisionInfoStruct (this.gameObject, other.gameObject));
    }

    void OnTriggerExit2D(Collider2D other)
    {
        lbp.mOnTriggerExit2D (new CollisionInfoStruct (this.gameObject, other.gameObject));
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        lbp.mOnCollisionEnter2D (new CollisionInfoStruct (this.gameObject, other.gameObject));
    }

    void OnCollisionStay2D(Collision2D other)
    {
        lbp.mOnCollisionStay2D (new CollisionInfoStruct (this.gameObject, other.gameObject));
    }

    void OnCollisionExit2D(Collision2D other)
    {
        lbp.mOnCollisionExit2D (new CollisionInfoStruct (this.gameObject, other.gameObject));
    }

    /// <summary>
    /// 3D callbacks go to separate blueprint methods from the 2D ones.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        lbp.mOnTriggerEnter (new CollisionInfoStruct (this.gameObject, other.gameObject));
    }

    void OnTriggerStay(Collider other)
    {
        lbp.mOnTriggerStay (new CollisionInfoStruct (this.gameObject, other.gameObject));
    }

    void OnTriggerExit(Collider other)
    {
        lbp.mOnTriggerExit (new CollisionInfoStruct (this.gameObject, other.gameObject));
    }

    void OnCollisionEnter(Collision other)
    {
        lbp.mOnCollisionEnter (new CollisionInfoStruct (this.gameObject, other.gameObject));
    }

    void OnCollisionStay(Collision other)
    {
        lbp.mOnCollisionStay (new CollisionInfoStruct (this.gameObject, other.gameObject));
    }

    void OnCollisionExit(Collision other)
    {
        lbp.mOnCollisionExit (new CollisionInfoStruct (this.gameObject, other.gameObject));
    }
}
