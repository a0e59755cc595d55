/*
 * An on-screen stick that turns a dragged position into a normalized input vector. Start sizes the
 * travel radius from the rect and the canvas scale and picks an output sign. For one-way types it
 * also moves the origin to the starting edge. ProcessStick then clamps the stick to the allowed
 * travel from that origin, and joystickData reads the offset back divided by radius. Reposition
 * makes the stick's spot the origin, and ResetStickPosition returns the stick to it. ProcessStick
 * and joystickData need Start to have run first.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One-way types travel from one edge across the full size. _StartCenter types start centred and
/// travel half the size either way. Circular travels in any direction.
/// </summary>
public enum JoystickType
{
	LeftToRightOnly,
	RightToLeftOnly,
	LeftToRightOnly_StartCenter,
	RightToLeftOnly_StartCenter,

	ToptoBottomOnly,
	BottomToTopOnly,
	TopToBottomOnly_StartCenter,
	BottomToTopOnly_StartCenter,

	Circular
}

public class Joystick : MonoBehaviour
{

	#region public variables
	public JoystickType	joystickType;

	[SerializeField]
	public Transform 	stick;
	#endregion

	#region private variables
	private Canvas		canvas;
	private float		radius;

	public Vector3          startPosition;
	/// <summary>
	/// Set to -1 for right-to-left and top-to-bottom, so pushing in the joystick's own direction
	/// reads positive.
	/// </summary>
	private int				sign = 1;
	#endregion

	#region readonly properties
	public Vector2 joystickData
	{
		get
		{
			Vector3 dis = stick.position - startPosition;
			// For LeftToRightOnly, a width of 200 at scale 1 gives radius 200, so a stick 150
			// right of the origin reads 0.75. RightToLeftOnly at -150 also reads 0.75.
			return (Vector2)dis / radius * sign;
		}
	}

	public float horizontal
	{
		get
		{
			return joystickData.x;
		}
	}

	public float vertical
	{
		get
		{
			return joystickData.y;
		}
	}
	#endregion

	#region public functions
	public void Reposition()
	{
		// Takes the stick's current spot as the origin with no edge offset, unlike Start.
		startPosition = stick.position;
	}

	public void ResetStickPosition()
	{
		stick.position = startPosition;
	}
	#endregion

	// Use this for initialization
	void Start () 
	{
		canvas = GetComponentInParent<Canvas> ();

		startPosition = stick.position;
		RectTransform trans = (transform as RectTransform);
		Vector3 limitStart = stick.position;

		switch(joystickType)
		{
				case JoystickType.LeftToRightOnly:
				radius = trans.rect.width * canvas.transform.localScale.x;
				limitStart.x -= radius / 2;
				sign = 1;
				break;

				case JoystickType.RightToLeftOnly:
				radius = trans.rect.width * canvas.transform.localScale.x;
				limitStart.x += radius / 2;
				sign = -1;
				break;

				case JoystickType.LeftToRightOnly_StartCenter:
				radius = trans.rect.width * canvas.transform.localScale.x * .5f;
				sign = 1;
				break;

				case JoystickType.RightToLeftOnly_StartCenter:
				radius = trans.rect.width * canvas.transform.localScale.x * .5f;
				sign = -1;
				break;

				case JoystickType.ToptoBottomOnly:
				radius = trans.rect.height * canvas.transform.localScale.y;
				limitStart.y += radius / 2;
				sign = -1;
				break;

				case JoystickType.BottomToTopOnly:
				radius = trans.rect.height * canvas.transform.localScale.y;
				limitStart.y -= radius / 2;
				sign = 1;
				break;

				case JoystickType.TopToBottomOnly_StartCenter:
				radius = trans.rect.height * canvas.transform.localScale.y * .5f;
				sign = -1;
				break;

				case JoystickType.BottomToTopOnly_StartCenter:
				radius = trans.rect.height * canvas.transform.localScale.y * .5f;
				sign = 1;
				break;

				case JoystickType.Circular:
				radius = Mathf.Min (trans.rect.width * canvas.transform.localScale.x, 
									trans.rect.height * canvas.transform.localScale.y) * .5f;
				sign = 1;
				break;					 
		}

		// limitStart overrides the origin stored at the top of Start.
		startPosition = limitStart;
		stick.position = startPosition;
	}

	public void ProcessStick (Vector2 fingerPos)
	{
		switch(joystickType)
		{
				case JoystickType.LeftToRightOnly:
				case JoystickType.RightToLeftOnly:
				case JoystickType.LeftToRightOnly_StartCenter:
				case JoystickType.RightToLeftOnly_StartCenter:
				float x = fingerPos.x - startPosition.x;
				if (joystickType == JoystickType.LeftToRightOnly)
				{
					// One-way types clamp to one side, so pulling back past the origin reads 0.
					x = Mathf.Clamp (x, 0, radius);
				}
				else if(joystickType == JoystickType.RightToLeftOnly)
				{
					x = Mathf.Clamp (x, -radius, 0);
				}
				else
				{
					x = Mathf.Clamp (x, -radius, radius);
				}

				Vector3 newPos = startPosition;
				newPos.x += x;
				stick.transform.position = newPos;
				break;

				case JoystickType.ToptoBottomOnly:
				case JoystickType.BottomToTopOnly:
				case JoystickType.TopToBottomOnly_StartCenter:
				case JoystickType.BottomToTopOnly_StartCenter:
				float y = fingerPos.y - startPosition.y;
				if(joystickType == JoystickType.BottomToTopOnly)
				{
					y = Mathf.Clamp (y, 0, radius);
				}
				else if (joystickType == JoystickType.ToptoBottomOnly)
				{
					y = Mathf.Clamp (y, -radius, 0);
				}
				else
				{
					y = Mathf.Clamp (y, -radius, radius);
				}
				Vector3 posY = startPosition;
				posY.y += y;
				stick.transform.position = posY;
				break;

				case JoystickType.Circular:
				Vector2 dis = fingerPos - (Vector2)startPosition;
				// ClampMagnitude keeps the direction but caps the length at radius.
				dis = Vector3.ClampMagnitude (dis, radius);
				stick.transform.position = (Vector2)startPosition + dis;
				break;			

		}
	}
}
