/*
 * Names the four phases a camera shake can be in.
 */
using UnityEngine;

namespace EZCameraShake
{
    public enum CameraShakeState
    {
        FadingIn,
        FadingOut,
        Sustained,
        Inactive
    }
}
