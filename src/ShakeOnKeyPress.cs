/*
 * Starts a one-off camera shake with the set magnitude, roughness and fade-out time each time Left
 * Shift is pressed.
 */
using UnityEngine;

public class ShakeOnKeyPress : MonoBehaviour
{

    public float Magnitude = 2f;
    public float Roughness = 10f;
    public float FadeOutTime = 5f;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            EZCameraShake.CameraShaker.Instance.ShakeOnce(Magnitude, Roughness, 0f, FadeOutTime);
        }
    }
}
