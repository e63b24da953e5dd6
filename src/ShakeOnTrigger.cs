/*
 * Creates one lasting shake at start and fades it out at once. It fades back in over one second
 * when a Player-tagged collider enters this trigger, and out over three seconds when it leaves.
 */
using UnityEngine;

public class ShakeOnTrigger : MonoBehaviour
{
    private EZCameraShake.CameraShakeInstance _shakeInstance;
    void Start()
    {
        _shakeInstance = EZCameraShake.CameraShaker.Instance.StartShake(2f, 15f, 2f);
        _shakeInstance.StartFadeOut(0);

        // Keeps the instance alive after it fades out, so later entries can fade it in again.
        _shakeInstance.DeleteOnInactive = false;
    }
    void OnTriggerEnter(Collider c)
    {
        if (c.CompareTag("Player"))
        {
            _shakeInstance.StartFadeIn(1);
        }
    }
    void OnTriggerExit(Collider c)

    {
        if (c.CompareTag("Player"))
        {
            _shakeInstance.StartFadeOut(3);
        }
    }
}
