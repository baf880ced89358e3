/*
 * Finds walking routes over a graph whose nodes are the active PathPoint children, with edges
 * built by FindJoinedPoints. TryFindPathToPosition snaps both ends to their nearest point on the
 * X/Y plane and runs Dijkstra between them. It returns the positions of the points along the way,
 * followed by the exact target. GetPathDepthZ gives the depth to walk at, taken from the point
 * nearest a position.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The nodes are the PathPoints beneath it; two points are joined where both their colliders meet
/// the same PathPointConnector beneath it.
/// </summary>
public class PathGraph : MonoBehaviour
{
    public bool TryFindPathToPosition(Vector3 from, Vector3 to, out List<Vector3> waypoints)
    {
        waypoints = null;
        PathPoint[] points = GetComponentsInChildren<PathPoint>(false);
        // With no points there is no route, and waypoints stays null.
        if (points.Length == 0)
            return false;

        // Nearness ignores z, and on a tie the earlier index is kept.
        int start = FindNearestPoint(points, from);
        int end = FindNearestPoint(points, to);
        // The joined table is rebuilt on every call, testing every connector against every pair of
        // points.
        bool[,] joined = FindJoinedPoints(points);

        // Dijkstra over the joined points, weighted by their distance on the X/Y plane.
        var distances = new float[points.Length];
        var previous = new int[points.Length];
        var visited = new bool[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            distances[i] = float.PositiveInfinity;
            previous[i] = -1;
        }
        distances[start] = 0f;

        while (true)
        {
            int current = -1;
            for (int i = 0; i < points.Length; i++)
            {
                // This picks the unvisited point with the smallest distance by a linear scan,
                // without a priority queue.
                if (!visited[i] && (current < 0 || distances[i] < distances[current]))
                    current = i;
            }

            // The loop stops here when every point is visited or only unreachable points remain,
            // and waypoints stays null.
            if (current < 0 || float.IsPositiveInfinity(distances[current]))
                return false;

            // When start equals end this breaks at once, and the route is just that point followed
            // by the target.
            if (current == end)
                break;

            visited[current] = true;
            for (int next = 0; next < points.Length; next++)
            {
                if (!joined[current, next])
                    continue;

                float distance = distances[current] + Mathf.Sqrt(SqrDistanceXY(points[current].Position, points[next].Position));
                if (distance < distances[next])
                {
                    distances[next] = distance;
                    previous[next] = current;
                }
            }
        }

        waypoints = new List<Vector3> { to };
        // This follows previous from the end point back to the start, whose previous is -1,
        // inserting each point at the front. From x = 0.3 to the bath at x = -8 it gives the
        // points at 0, -4 and -8, then the target.
        for (int i = end; i >= 0; i = previous[i])
            waypoints.Insert(0, points[i].Position);

        return true;
    }

    /// <summary>
    /// The path is walked on the plane of the point nearest the position.
    /// </summary>
    public float GetPathDepthZ(Vector3 position, List<Vector3> waypoints)
    {
        PathPoint[] points = GetComponentsInChildren<PathPoint>(false);
        if (points.Length == 0)
            return GetPathDepthZFromWaypoints(position, waypoints);

        // Only the nearest point's z is used; the waypoints matter only when there are no points.
        return points[FindNearestPoint(points, position)].Position.z;
    }

    public static float GetPathDepthZFromWaypoints(Vector3 position, List<Vector3> waypoints)
    {
        if (waypoints == null || waypoints.Count == 0)
            return position.z;

        return waypoints[0].z;
    }

    public static float SqrDistance(Vector3 a, Vector3 b)
    {
        return (a - b).sqrMagnitude;
    }

    private static float SqrDistanceXY(Vector3 a, Vector3 b)
    {
        // z is dropped, so only x and y count toward the distance.
        return SqrDistance(new Vector3(a.x, a.y), new Vector3(b.x, b.y));
    }

    private static int FindNearestPoint(PathPoint[] points, Vector3 position)
    {
        int nearest = 0;
        for (int i = 1; i < points.Length; i++)
        {
            if (SqrDistanceXY(points[i].Position, position) < SqrDistanceXY(points[nearest].Position, position))
                nearest = i;
        }

        return nearest;
    }

    private bool[,] FindJoinedPoints(PathPoint[] points)
    {
        var joined = new bool[points.Length, points.Length];
        foreach (PathPointConnector connector in GetComponentsInChildren<PathPointConnector>(false))
        {
            Bounds connectorBounds = connector.Collider.bounds;
            for (int a = 0; a < points.Length; a++)
            {
                for (int b = a + 1; b < points.Length; b++)
                {
                    // Two points are joined when both touch the same connector, and the join goes
                    // both ways. A connector touching three points joins all three pairs.
                    if (points[a].Collider.bounds.Intersects(connectorBounds) &&
                        points[b].Collider.bounds.Intersects(connectorBounds))
                    {
                        joined[a, b] = true;
                        joined[b, a] = true;
                    }
                }
            }
        }

        return joined;
    }
}
