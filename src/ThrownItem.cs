using UnityEngine;

public class ThrownItem : MonoBehaviour
{
    private const float LifeTime = 2f;

    private Vector3 _velocity;
    private float _gravity;
    private float _depthZ;
    private float _timeLeft;

    /// <summary>
    /// Flies on a ballistic arc in the X/Y plane, kept at the thrower's depth, until it is destroyed.
    /// </summary>
    public void Launch(Vector3 velocity, float gravity, float depthZ)
    {
        _velocity = velocity;
        _gravity = gravity;
        _depthZ = depthZ;
        _timeLeft = LifeTime;
    }

    private void Update()
    {
        _velocity.y -= _gravity * Time.deltaTime;
        Vector3 position = transform.position + _velocity * Time.deltaTime;
        position.z = _depthZ;
        transform.position = position;

        _timeLeft -= Time.deltaTime;
        if (_timeLeft <= 0f)
            Destroy(gameObject);
    }
}
