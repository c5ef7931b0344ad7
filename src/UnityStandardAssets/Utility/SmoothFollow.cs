using System;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Chase camera that follows only the target's yaw and height; the pitch comes from the LookAt
    /// at the end.
    /// </summary>
    public class SmoothFollow : MonoBehaviour
    {
	// The target we are following
        [SerializeField]
        private Transform target;
        // How fast the rotation around the y-axis follows the target
        [SerializeField]
        private float rotationDamping;
        // How fast the height follows the target
        [SerializeField]
        private float heightDamping;
	// The distance in the x-z plane to the target
        [SerializeField]
        private float distance = 10.0f;
        // the height we want the camera to be above the target
        [SerializeField]
        private float height = 5.0f;

	void Start() { }
      
        /// <summary>
        /// Runs in LateUpdate so it reads the target after that frame's movement.
        /// </summary>
        void LateUpdate ()
        {
            // Early out if we don't have a target
            if (!target)
                return;

            // Calculate the current rotation angles
            var wantedRotationAngle = target.eulerAngles.y;
            var wantedHeight = target.position.y + height;

            var currentRotationAngle = transform.eulerAngles.y;
            var currentHeight = transform.position.y;

            // Damp the rotation around the y-axis
            currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);

            // Damp the height
            currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping*Time.deltaTime);

            // Convert the angle into a rotation
            var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            transform.position = target.position;
            // The rotation is yaw only, so this offset stays in the x-z plane.
            transform.position -= currentRotation * Vector3.forward * distance;

            // Set the height of the camera
            transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);

            // Always look at the target
            transform.LookAt (target);
        }
    }
}
