/*
 * Static helpers for pausing by time scale, eased vector interpolation, and angles between 2D
 * vectors.
 */
using UnityEngine;

public static class MyMacro
{


    public static void PauseGame(bool pause)
    {
        Time.timeScale = pause ? 0 : 1;
    }

    public static Vector3 SmoothStep(Vector3 from, Vector3 to, float t)
    {

        return new Vector3(Mathf.SmoothStep(from.x, to.x, t), Mathf.SmoothStep(from.y, to.y, t), Mathf.SmoothStep(from.z, to.z, t));

    }


    public static float GetAngle(Vector2 from, Vector2 to)
    {

        return Vector2.Angle(from, to);
    }
    /// <summary>
    /// Returns the direction from "from" to "to" in degrees, from -180 to 180, measured from +x.
    /// For example, (0,0) to (0,1) gives 90.
    /// </summary>
    public static float GetSignedAngle(Vector2 from, Vector2 to)
    {

        Vector2 dir = to - from;
        return Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
    }

}
