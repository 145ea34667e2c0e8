// Small working replacement for the Standard Assets car controller: it steers the body and pushes its Rigidbody.
using System;
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarController : MonoBehaviour
    {
        /// <summary>Degrees turned in one Move at full steering.</summary>
        public float MaximumSteerAngle = 5f;
        /// <summary>Force at full throttle or full reverse.</summary>
        public float Acceleration = 20f;
        public float TopSpeed = 15f;

        /// <summary>steering -1..1, accel 0..1, footbrake -1..0 (reverse), handbrake 0..1; values outside are clamped.</summary>
        public void Move(float steering, float accel, float footbrake, float handbrake)
        {
            steering = Math.Clamp(steering, -1f, 1f);
            accel = Math.Clamp(accel, 0f, 1f);
            footbrake = Math.Clamp(footbrake, -1f, 0f);
            handbrake = Math.Clamp(handbrake, 0f, 1f);
            transform.Rotate(Vector3.up * (steering * MaximumSteerAngle));
            var body = GetComponent<Rigidbody>();
            body.AddForce(transform.forward * ((accel + footbrake) * Acceleration));
            body.velocity = body.velocity * (1f - handbrake);
            float speed = body.velocity.magnitude;
            if (speed > TopSpeed)
            {
                body.velocity = body.velocity * (TopSpeed / speed);
            }
        }
    }
}
