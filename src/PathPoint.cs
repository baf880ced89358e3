/*
 * A path point whose position is its collider's bounds centre, or its transform position when no
 * collider is set.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class PathPoint : MonoBehaviour
{
    [SerializeField] private Collider _collider;

    public Collider Collider => _collider;

    public Vector3 Position => _collider != null ? _collider.bounds.center : transform.position;

    private void Reset()
    {
        _collider = GetComponent<Collider>();
    }

    private void OnValidate()
    {
        if (_collider == null)
        {
            _collider = GetComponent<Collider>();
        }
    }
}
