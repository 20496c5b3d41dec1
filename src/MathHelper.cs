using UnityEngine;

public static class MathHelper
{
    /// <summary>
    /// The angle in degrees of the line from one point to another, measured from the x axis
    /// counterclockwise: straight right is 0, straight up is 90.
    /// </summary>
    public static float GetDegrees(Vector3 from, Vector3 to)
    {
        return ToDegrees(Mathf.Atan2(to.y - from.y, to.x - from.x));
    }

    public static float ToDegrees(float radians)
    {
        return radians * 180 / Mathf.PI;
    }

    public static float ToRadians(float degrees)
    {
        return degrees * Mathf.PI / 180;
    }
}
