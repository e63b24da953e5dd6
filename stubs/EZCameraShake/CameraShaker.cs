// A replacement for the missing part of the EZCameraShake library, written from its callers.
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
    /// <summary>
    /// Sits on the camera and moves it from its rest position and rotation by the sum of its live shakes.
    /// </summary>
    public class CameraShaker : MonoBehaviour
    {
        /// <summary>
        /// The shaker in the scene.
        /// </summary>
        public static CameraShaker Instance;

        // How far the shakes move the camera, and how far they turn it in degrees.
        public Vector3 PositionInfluence = new Vector3(0.25f, 0.25f, 0.25f);
        public Vector3 RotationInfluence = new Vector3(1, 1, 1);

        List<CameraShakeInstance> shakeInstances = new List<CameraShakeInstance>();
        Vector3 restPosition;
        Vector3 restRotation;

        void Awake()
        {
            Instance = this;
            restPosition = transform.position;
            restRotation = transform.eulerAngles;
        }

        void Update()
        {
            Vector3 positionShake = Vector3.zero;
            Vector3 rotationShake = Vector3.zero;

            for (int i = shakeInstances.Count - 1; i >= 0; i--)
            {
                CameraShakeInstance shake = shakeInstances[i];
                Vector3 offset = shake.UpdateShake();

                // A shake that has gone quiet is dropped when it asks to be.
                if (shake.CurrentState == CameraShakeState.Inactive && shake.DeleteOnInactive)
                {
                    shakeInstances.RemoveAt(i);
                }
                else
                {
                    positionShake += CameraUtilities.MultiplyVectors(offset, PositionInfluence);
                    rotationShake += CameraUtilities.MultiplyVectors(offset, RotationInfluence);
                }
            }

            transform.position = restPosition + positionShake;
            transform.rotation = Quaternion.Euler(restRotation + rotationShake);
        }

        /// <summary>
        /// Starts a shake that lasts until it is faded out.
        /// </summary>
        public CameraShakeInstance StartShake(float magnitude, float roughness, float fadeInTime)
        {
            CameraShakeInstance shake = new CameraShakeInstance(magnitude, roughness);
            shake.StartFadeIn(fadeInTime);
            shakeInstances.Add(shake);
            return shake;
        }

        /// <summary>
        /// Shakes once: fades in, then out, and is dropped.
        /// </summary>
        public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            CameraShakeInstance shake = StartShake(magnitude, roughness, fadeInTime);
            shake.DeleteOnInactive = true;
            shake.fadeOutAfterFadeIn = fadeOutTime;
        }
    }
}
