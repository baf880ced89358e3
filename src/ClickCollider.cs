/*
 * Keeps a serialized reference to this GameObject's Collider, filled in automatically in the
 * editor and exposed read-only.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class ClickCollider: MonoBehaviour {

    [SerializeField]
    private Collider _collider;
    public Collider Collider => _collider;

    private void Reset() {
        _collider = GetComponent<Collider>();
    }

    private void OnValidate() {
        // Fills only an empty reference, so a Collider assigned in the Inspector is kept.
        if (_collider == null) {
            _collider = GetComponent<Collider>();
        }
    }
}
