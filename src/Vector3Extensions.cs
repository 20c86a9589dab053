using UnityEngine;

public static class Vector3Extensions
{
    /// <summary>The vector with y replaced</summary>
    public static Vector3 SetY(this Vector3 v, float y)
    {
        v.y = y;
        return v;
    }
}
