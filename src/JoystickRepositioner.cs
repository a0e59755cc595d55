/*
 * Places two floating joysticks under touches. A touch that begins on one half of the screen
 * claims a joystick, moves it under the finger and shows its images. Later moves of that finger
 * drive the stick, and lifting the finger resets and hides it. Each joystick is tied to one finger
 * id at a time, with -1 meaning free. A saved preference swaps which half drives which joystick.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoystickRepositioner : MonoBehaviour
{
    #region Variables
    public RectTransform	canvas;
    public RectTransform	leftJoystick;
    public RectTransform	rightJoystick;

    /// <summary>
    /// Only the first two Image components under each joystick are shown or hidden, so each
    /// joystick needs at least two.
    /// </summary>
    private Image[] leftImage;
    private Image[] rightImage;

    private Joystick		leftJoy;
    private Joystick		rightJoy;

    private RectTransform	rectTrans;

    public float			mid;
    /// <summary>
    /// 0 sends left-half touches to the left joystick and right-half touches to the right one; 1
    /// swaps them.
    /// </summary>
    private int joystickPos;

    private int				leftFingerID = -1;
    private int				rightFingerID = -1;
    #endregion

    // Use this for initialization
    void Start () 
    {
        // Touches come in pixels, so the split lies at half the screen width, whatever the canvas scale.
        mid = Screen.width / 2f;
        rectTrans = GetComponent<RectTransform> ();

        leftJoy = leftJoystick.GetComponent<Joystick> ();
        rightJoy = rightJoystick.GetComponent<Joystick> ();

        leftImage = leftJoystick.GetComponentsInChildren<Image> ();
        rightImage = rightJoystick.GetComponentsInChildren<Image> ();

        for (int i = 0; i < 2; ++i)
        {
            leftImage [i].enabled = false;
        }

        for (int i = 0; i < 2; ++i)
        {
            rightImage [i].enabled = false;
        }

        // GetInt returns 0 for a missing key, so the default is the unswapped layout.
        if(PlayerPrefs.GetInt("joystick") == 1)
        {
            joystickPos = 1;
        }
        else
        {
            joystickPos = 0;
        }
        Debug.Log ("mid : " + mid);			  
    }

    /// <summary>
    /// Releases both joysticks at once, whatever fingers are down; the cleared ids let the next
    /// touch claim them again.
    /// </summary>
    public void DisableJoystick()
    {
        leftJoy.ResetStickPosition();
        leftFingerID = -1;

        for (int i = 0; i < 2; ++i)
        {
            leftImage [i].enabled = false;
        }
        rightJoy.ResetStickPosition();
        rightFingerID = -1;

        for (int i = 0; i < 2; ++i)
        {
            rightImage [i].enabled = false;
        }
    }

    void Update () 
    {
        // While joysticks are off, no touch is handled at all, releases included.
        if(!Main.Instance.joystickEnabled)
        {
            return;
        }
        foreach (Touch touch in Input.touches)
        {
            // Ended or Canceled frees whichever joystick this finger holds, returning its stick to
            // the origin and hiding its images.
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                if(this.leftFingerID == touch.fingerId)
                {
                    leftJoy.ResetStickPosition();
                    leftFingerID = -1;
                    for (int i = 0; i < 2; ++i)
                    {
                        leftImage [i].enabled = false;
                    }
                }

                if (this.rightFingerID == touch.fingerId)
                {
                    rightJoy.ResetStickPosition();
                    rightFingerID = -1;

                    for (int i = 0; i < 2; ++i)
                    {
                        rightImage [i].enabled = false;
                    }
                }
            }

            if (touch.phase == TouchPhase.Began)
            {
                // Touch positions are in pixels: on a 1080-pixel-wide screen mid is 540, so a
                // touch at x 300 goes to the left half.
                if (touch.position.x < mid)
                {
                    if (joystickPos == 0)
                    {
                        // A second finger on a half whose joystick is already held is ignored.
                        if (leftFingerID == -1)
                        {
                            leftFingerID = touch.fingerId;
                            leftJoystick.position = touch.position;
                            // The joystick jumps to the touch first, so Reposition records the
                            // stick's new place as the origin.
                            leftJoy.Reposition ();

                            for (int i = 0; i < 2; ++i)
                            {
                                leftImage [i].enabled = true;
                            }
                        }
                    }
                    else
                    {
                        if (rightFingerID == -1)
                        {
                            rightFingerID = touch.fingerId;

                            rightJoystick.position = touch.position;
                            rightJoy.Reposition ();		

                            for (int i = 0; i < 2; ++i)
                            {
                                rightImage [i].enabled = true;
                            }
                        }
                    }
                }
                else
                {

                    // On the right half the mapping mirrors the left: joystickPos 0 claims the
                    // right joystick and 1 the left.
                    if (joystickPos == 0)
                    {
                        if (rightFingerID == -1)
                        {
                            rightFingerID = touch.fingerId;

                            rightJoystick.position = touch.position;
                            rightJoy.Reposition ();		

                            for (int i = 0; i < 2; ++i)
                            {
                                rightImage [i].enabled = true;
                            }
                        }
                    }
                    else
                    {
                        if (leftFingerID == -1)
                        {
                            leftFingerID = touch.fingerId;
                            leftJoystick.position = touch.position;
                            leftJoy.Reposition ();

                            for (int i = 0; i < 2; ++i)
                            {
                                leftImage [i].enabled = true;
                            }
                        }
                    }


                }
            }		

            // Moves go to whichever joystick holds the finger; Stationary touches leave the stick
            // in place.
            if (touch.phase == TouchPhase.Moved)
            {
                if (touch.fingerId == leftFingerID)
                {
                    leftJoy.ProcessStick (touch.position);
                }
                else if (touch.fingerId == rightFingerID)
                {
                    rightJoy.ProcessStick (touch.position);
                }
            }
        }
    }
}
