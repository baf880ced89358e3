/*
 * Decides whether a character can get to a named anchor. It looks the anchor up, asks the path
 * graph for waypoints to it, then walks the path segment by segment and fails on the first segment
 * a path locker crosses. A missing anchor or no path both count as unreachable.
 */
using System.Collections.Generic;
using UnityEngine;

public static class AnchorReachabilityUtility
{
    public static bool CanReachAnchor(Vector3 characterPosition, string anchorName, WorldAnchorRegistry anchorRegistry, PathGraph pathGraph)
    {
        if (!anchorRegistry.TryGetAnchorByName(anchorName, out WorldAnchor anchor))
        {
            return false;
        }
 
        Vector3 anchorPosition = anchor.Position;
        // The target keeps the character's z, so only x and y come from the anchor.
        Vector3 anchorTarget = new Vector3(anchorPosition.x, anchorPosition.y, characterPosition.z);
        if (!pathGraph.TryFindPathToPosition(characterPosition, anchorTarget, out List<Vector3> pathWaypoints))
        {
            return false;
        }
 
        return !IsPathBlockedAlongWaypoints(characterPosition, pathWaypoints);
    }
 
    private static bool IsPathBlockedAlongWaypoints(Vector3 start, IReadOnlyList<Vector3> waypoints)
    {
        if (waypoints == null || waypoints.Count == 0)
        {
            return false;
        }
 
        Vector3 previous = start;
        foreach (Vector3 waypoint in waypoints)
        {
            if (PathLockerUtility.IsPathBlocked(previous, waypoint))
            {
                return true;
            }
            previous = waypoint;
        }
 
        return false;
    }
}
