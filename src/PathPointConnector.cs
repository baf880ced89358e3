/*
 * Holds its own collider, filled in by the editor on reset or when found empty on validation.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class PathPointConnector : MonoBehaviour
{
    [SerializeField] private Collider _collider;

    public Collider Collider => _collider;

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
