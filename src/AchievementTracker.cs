/*
 * Static per-run flags for achievement conditions; Reset sets every condition flag back to true
 * but leaves time as it is.
 */
using UnityEngine;

public static class AchievementTracker
{
    public static float time;
    public static bool doesNotCollectFuelInLevel = true;
    public static bool doesNotLoseLife = true;
    public static bool doesNotUseMap = true;

    public static void Reset()
    {
        doesNotCollectFuelInLevel = true;
        doesNotLoseLife = true;
        doesNotUseMap = true;
    }
}
