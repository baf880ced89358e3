/*
 * Makes the camera trail a target in the XY plane with a damped spring, while keeping the camera's
 * own Z captured in Awake. Start snaps the camera onto the target so the spring begins from rest.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    [Header("Target")]
    [SerializeField] private Transform _target;

    [Header("Offset")]
    [SerializeField] private Vector2 _offset;

    [Header("Rubber Band")]
    [SerializeField] private float _springStrength = 12f;
    [SerializeField] private float _damping = 8f;

    private float _fixedZ;
    private Vector2 _velocity;

    private void Awake()
    {
        _fixedZ = transform.position.z;
    }

    private void Start()
    {
        SnapToTarget();
    }

    private void LateUpdate()
    {
        if (_target == null) return;

        Vector2 targetPosition = GetTargetPositionXY();
        Vector2 currentPosition = new Vector2(transform.position.x, transform.position.y);

        Vector2 offsetToTarget = targetPosition - currentPosition;
        // This is a spring-damper step: acceleration is the offset times the strength, minus the
        // velocity times the damping. With the defaults 12 and 8, a 1 unit gap at rest gives a
        // pull of 12 units per second squared.
        _velocity += (offsetToTarget * _springStrength - _velocity * _damping) * Time.deltaTime;
        currentPosition += _velocity * Time.deltaTime;

        transform.position = new Vector3(currentPosition.x, currentPosition.y, _fixedZ);
    }

    public void SnapToTarget()
    {
        if (_target == null) return;

        Vector2 targetPosition = GetTargetPositionXY();
        transform.position = new Vector3(targetPosition.x, targetPosition.y, _fixedZ);
        // Clearing the velocity stops leftover spring motion from carrying the camera past the
        // target after a snap.
        _velocity = Vector2.zero;
    }

    private Vector2 GetTargetPositionXY()
    {
        return new Vector2(_target.position.x + _offset.x, _target.position.y + _offset.y);
    }
}
