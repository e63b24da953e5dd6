// A replacement for the missing part of the EZCameraShake library, written from its callers.
using UnityEngine;

namespace EZCameraShake
{
    /// <summary>
    /// One shake: smooth noise travelling at a speed set by its roughness, scaled by its magnitude,
    /// ScaleMagnitude and its current fade.
    /// </summary>
    public class CameraShakeInstance
    {
        // 1 by default; 0 silences the shake.
        public float ScaleMagnitude = 1;
        public bool DeleteOnInactive;

        float magnitude;
        float roughness;
        Vector3 seed;
        float tick;

        float fade;
        bool sustain;
        float fadeInSpeed;
        float fadeOutSpeed;

        // With ShakeOnce, the fade-out that starts when the fade-in ends; below 0, none.
        internal float fadeOutAfterFadeIn = -1;

        public CameraShakeInstance(float magnitude, float roughness)
        {
            this.magnitude = magnitude;
            this.roughness = roughness;
            seed = new Vector3(Random.Range(-100f, 100f), Random.Range(-100f, 100f), Random.Range(-100f, 100f));
        }

        public CameraShakeState CurrentState
        {
            get
            {
                if (sustain)
                {
                    return fade < 1 ? CameraShakeState.FadingIn : CameraShakeState.Sustained;
                }

                return fade > 0 ? CameraShakeState.FadingOut : CameraShakeState.Inactive;
            }
        }

        /// <summary>
        /// Fades the shake in over seconds; 0 at once.
        /// </summary>
        public void StartFadeIn(float seconds)
        {
            sustain = true;
            fadeInSpeed = seconds > 0 ? 1 / seconds : Mathf.Infinity;
            if (seconds <= 0) fade = 1;
        }

        /// <summary>
        /// Fades the shake out over seconds; 0 at once.
        /// </summary>
        public void StartFadeOut(float seconds)
        {
            sustain = false;
            fadeOutSpeed = seconds > 0 ? 1 / seconds : Mathf.Infinity;
            if (seconds <= 0) fade = 0;
        }

        /// <summary>
        /// Moves the fade and the noise on by one frame and gives the shake's offset.
        /// </summary>
        public Vector3 UpdateShake()
        {
            if (sustain)
            {
                fade = Mathf.Clamp01(fade + fadeInSpeed * Time.deltaTime);
                if (fade >= 1 && fadeOutAfterFadeIn >= 0)
                {
                    StartFadeOut(fadeOutAfterFadeIn);
                    fadeOutAfterFadeIn = -1;
                }
            }
            else
            {
                fade = Mathf.Clamp01(fade - fadeOutSpeed * Time.deltaTime);
            }

            tick += Time.deltaTime * roughness;

            Vector3 noise = new Vector3(
                Mathf.PerlinNoise(tick, seed.x) - 0.5f,
                Mathf.PerlinNoise(tick, seed.y) - 0.5f,
                Mathf.PerlinNoise(tick, seed.z) - 0.5f);

            return noise * 2 * magnitude * ScaleMagnitude * fade;
        }
    }
}
