/*
 * A named point whose position is its transform's current world position.
 */
using UnityEngine;

public class WorldAnchor : MonoBehaviour
{
    public Vector3 Position => transform.position;
}
