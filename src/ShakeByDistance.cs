/*
 * Keeps a running camera shake whose strength depends on how close Player is. It is full at zero
 * distance and falls linearly to nothing at Distance or beyond, e.g. 5 units out of 10 gives half
 * strength.
 */
using UnityEngine;

public class ShakeByDistance : MonoBehaviour
{   
    public GameObject Player;
    public float Distance = 10f;
    private EZCameraShake.CameraShakeInstance _shakeInstance;

    void Start()
    {
        _shakeInstance = EZCameraShake.CameraShaker.Instance.StartShake(2f, 14f, 0f);
    }

    void Update()
    {
        var dist = Vector3.Distance(Player.transform.position, transform.position);
        var percent = dist / Distance;
        _shakeInstance.ScaleMagnitude = 1f - Mathf.Clamp01(percent);
    }
}
