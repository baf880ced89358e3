/*
 * After Update each frame, points the object's forward opposite the main camera's forward.
 */
using UnityEngine;

public class RotateToCamera : MonoBehaviour
{
    private Transform _cameraTransform;
 
    private void Start()
    {
        _cameraTransform = Camera.main.transform;
    }
 
    private void LateUpdate()
    {
        transform.forward = -_cameraTransform.forward;
    }
}
