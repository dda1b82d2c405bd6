// Stand-in for Kinematic Character Controller and its networked port: camera, character and physics mover.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace KinematicCharacterController.Examples
{
    public class ExampleCharacterCamera : MonoBehaviour
    {
        private const float ZoomSpeed = 5f;
        private float _distance = 6f;
        private float _yaw;
        private float _pitch;

        public List<Collider> IgnoredColliders = new List<Collider>();

        private Transform _followTransform;

        public void SetFollowTransform(Transform transform) => _followTransform = transform;

        /// <summary>
        /// Turns and follows instantly, with no following sharpness or obstruction check, unlike
        /// the library's example camera.
        /// </summary>
        public void UpdateWithInput(float deltaTime, float zoomInput, Vector3 rotationInput)
        {
            if (_followTransform == null) return;
            _yaw += rotationInput.x;
            _pitch = Math.Clamp(_pitch - rotationInput.y, -89f, 89f);
            _distance = Math.Max(0f, _distance + zoomInput * ZoomSpeed);
            transform.rotation = Quaternion.Euler(_pitch, _yaw, 0);
            transform.position = _followTransform.position - transform.rotation * Vector3.forward * _distance;
        }
    }
}

namespace KinematicCharacterControllerNetworked
{
    public struct CharacterGroundingReport
    {
        public bool IsStableOnGround;
    }

    public class KinematicCharacterMotor
    {
        public Vector3 Velocity;
        public CharacterGroundingReport GroundingStatus;
    }

    public class ExampleCharacterControllerNetworked : MonoBehaviour
    {
        public KinematicCharacterMotor Motor = new KinematicCharacterMotor();
        public float MaxStableMoveSpeed = 10f;

        public event Action JumpEvent;

        public void Jump() => JumpEvent?.Invoke();
    }

    public interface IMoverController
    {
        void UpdateMovement(out Vector3 goalPosition, out Quaternion goalRotation, float deltaTime);
    }

    [RequireComponent(typeof(Rigidbody))]
    public class PhysicsMoverNetworked : MonoBehaviour
    {
        public IMoverController MoverController;

        public Rigidbody Rigidbody { get; private set; }

        private void Awake() => Rigidbody = GetComponent<Rigidbody>();

        /// <summary>
        /// Sets the goal pose directly each Update; the library moves its PhysicsMover in its
        /// fixed-step simulation.
        /// </summary>
        private void Update()
        {
            if (MoverController == null) return;
            MoverController.UpdateMovement(out Vector3 position, out Quaternion rotation, Time.deltaTime);
            Rigidbody.position = position;
            Rigidbody.rotation = rotation;
        }
    }
}
