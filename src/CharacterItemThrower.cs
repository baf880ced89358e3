/*
 * Throws a copy of a held item's visual: TryThrow clones the given object, detaches and activates
 * the clone, and hands a launch velocity to a ThrownItem component added to it. The source object
 * itself is not changed by this method.
 */
using UnityEngine;

public class CharacterItemThrower : MonoBehaviour
{
    [SerializeField] private float _throwSpeed = 8f;
    [SerializeField] private float _upwardAngle = 40f;
    [SerializeField] private float _gravity = 15f;

    public bool TryThrow(GameObject sourceVisual, Vector3 facingDirection, float depthZ)
    {
        if (sourceVisual == null)
            return false;

        Vector3 spawnPosition = sourceVisual.transform.position;
        Quaternion spawnRotation = sourceVisual.transform.rotation;

        GameObject thrownItem = Instantiate(sourceVisual, spawnPosition, spawnRotation);
        thrownItem.name = sourceVisual.name + "_Thrown";
        thrownItem.transform.SetParent(null);
        thrownItem.SetActive(true);

        // Only the XY part of the facing is used, and a zero direction falls back to straight up.
        // With the defaults of speed 8 and 40 degrees, the horizontal speed is about 6.13 and the
        // vertical speed about 5.14.
        Vector3 horizontalDirection = facingDirection;
        horizontalDirection.z = 0f;
        if (horizontalDirection.sqrMagnitude <= Mathf.Epsilon)
            horizontalDirection = Vector3.up;
        else
            horizontalDirection.Normalize();

        float angleRadians = _upwardAngle * Mathf.Deg2Rad;
        float horizontalSpeed = _throwSpeed * Mathf.Cos(angleRadians);
        float verticalSpeed = _throwSpeed * Mathf.Sin(angleRadians);
        Vector3 initialVelocity = horizontalDirection * horizontalSpeed + Vector3.up * verticalSpeed;

        ThrownItem thrownItemComponent = thrownItem.AddComponent<ThrownItem>();
        thrownItemComponent.Launch(initialVelocity, _gravity, depthZ);
        return true;
    }
}
