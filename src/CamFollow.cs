/*
 * Moves the camera toward the Player-tagged object each physics step and copies the player's
 * rotation. On each axis it eases toward the player only once the player leaves a dead zone, and z
 * stays fixed.
 */
using UnityEngine;
using FullInspector;
using fiComponent = FullInspector.BaseBehavior;

//only sets the camera to follow the player
public class CamFollow : MonoBehaviour
{

    #region variables
    private float				targetY;

    private float				targetX;

    private Vector2	CamZoom;
    private Transform			player;
    //Player reference

    private Transform			enterby;
    public float xMargin = 1f;

    public float yMargin = 1f;

    public float xSmooth = 8f;

    public float ySmooth = 8f;
    #endregion


    void Awake ()
    {
            player = GameObject.FindGameObjectWithTag ("Player").transform;
            TrackPlayer ();
    }	


    /// <summary>
    /// True when the horizontal gap is larger than xMargin; inside that band the camera holds still
    /// on x.
    /// </summary>
    bool CheckXMargin ()
    {
        return Mathf.Abs (transform.position.x - player.position.x) > xMargin;
    }

    bool CheckYMargin ()
    {
        return Mathf.Abs (transform.position.y - player.position.y) > yMargin;
    }

    void FixedUpdate ()
    {
        TrackPlayer ();

    }


    void TrackPlayer ()
    {
        transform.rotation = player.transform.rotation;

        targetX = transform.position.x;

        targetY = transform.position.y;

        // Moves a fraction of the gap per step: xSmooth 8 at a 0.02 s fixed step closes 16% of it.
        if (CheckXMargin ())
            targetX = Mathf.Lerp (transform.position.x, player.position.x, xSmooth * Time.deltaTime);

        if (CheckYMargin ())
            targetY = Mathf.Lerp (transform.position.y, player.position.y, ySmooth * Time.deltaTime);


        // z is kept so the camera keeps its depth.
        transform.position = new Vector3 (targetX, targetY, transform.position.z);

    }




}
