using UnityEngine;

namespace EZCameraShake
{
    public class CameraUtilities
    {     
        /// <summary>
        /// Acts the same as SmoothDamp but for Euler angles rather than vectors
        /// </summary>
        public static Vector3 SmoothDampEuler(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime)
        {
            Vector3 result = new Vector3();
            // SmoothDampAngle takes the shorter way round, so easing from 350 to 10 degrees moves
            // 20 degrees rather than 340.
            result.x = Mathf.SmoothDampAngle(current.x, target.x, ref velocity.x, smoothTime);
            result.y = Mathf.SmoothDampAngle(current.y, target.y, ref velocity.y, smoothTime);
            result.z = Mathf.SmoothDampAngle(current.z, target.z, ref velocity.z, smoothTime);
            return result;
        }

        /// <summary>
        /// Multiplies two vectors component by component
        /// </summary>
        public static Vector3 MultiplyVectors(Vector3 v, Vector3 w)
        {
            // Vector3 is a struct, so v is a copy and the caller's vector is left unchanged.
            v.x *= w.x;
            v.y *= w.y;
            v.z *= w.z;
            return v;
        }
    }
}
