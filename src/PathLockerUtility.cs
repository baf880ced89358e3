/*
 * Tests whether a straight move in the x-y plane hits a collider on the path-locker layer, caching
 * the layer mask on first use.
 */
using UnityEngine;

public static class PathLockerUtility
{
    private const string PathLockerLayerName = "PathLocker";
    private static int _pathLockerMask = int.MinValue;

    public static int PathLockerMask
    {
        get
        {
            if (_pathLockerMask == int.MinValue)
            {
                _pathLockerMask = LayerMask.GetMask(PathLockerLayerName);
            }
            return _pathLockerMask;
        }
    }

    public static bool IsPathBlocked(Vector3 from, Vector3 to)
    {
        if (PathLockerMask == 0)
        {
            return false;
        }

        Vector3 delta = to - from;
        // Zeroing z keeps the ray flat: from (0,0,5) to (3,4,9) casts direction (0.6,0.8,0) over
        // length 5.
        delta.z = 0f;

        float distance = delta.magnitude;
        if (distance <= Mathf.Epsilon)
        {
            return false;
        }

        return Physics.Raycast(from, delta / distance, distance, PathLockerMask);
    }
}
