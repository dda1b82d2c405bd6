/*
 * Moves a physics platform along a looping path around its starting pose. Start records the
 * rigidbody's position and rotation and registers this script as the mover's controller. After
 * that, the mover asks UpdateMovement for a goal pose each step, passing the elapsed time.
 */
using UnityEngine;

public class ExampleMoverPlatform : MonoBehaviour, KinematicCharacterControllerNetworked.IMoverController
{
    public KinematicCharacterControllerNetworked.PhysicsMoverNetworked Mover;

    public float rotationSpeed = 1f;
    public float radius = 5f;
    public float height = 10f;
    private float _currentAngle = 0f;


    private Vector3 _originalPosition;
    private Quaternion _originalRotation;

    private void Start()
    {
        _originalPosition = Mover.Rigidbody.position;
        _originalRotation = Mover.Rigidbody.rotation;
        Mover.MoverController = this;
    }

    public void UpdateMovement(out Vector3 goalPosition, out Quaternion goalRotation, float deltaTime)
    {
        // The angle is in radians and grows by rotationSpeed per second of elapsed time.
        _currentAngle += rotationSpeed * deltaTime;

        // Calculate orbit position
        float x = Mathf.Cos(_currentAngle) * radius;
        float y = Mathf.Sin(_currentAngle) * height;

        float z = Mathf.Sin(_currentAngle) * radius;

        // Example: with radius 5 and height 10, angle π/2 gives x 0, y 10 and z 5, so the platform
        // sits 10 up and 5 along z from its start. At angle 0 it sits 5 along x.
        goalPosition = _originalPosition + new Vector3(x, y, z);

        // Calculate rotation around the vertical axis
        float angle = Mathf.Atan2(y, x) * Mathf.Rad2Deg;
        goalRotation = Quaternion.Euler(0, angle, 0) * _originalRotation;
    }
}
