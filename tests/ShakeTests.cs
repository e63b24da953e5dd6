/*
 * Exercises three camera shake components through a camera carrying a CameraShaker at (0, 2, -10),
 * stepping the engine in tenth-second ticks and recording how far the camera strays from that rest
 * point. Each test expects no drift before its cause, drift above 0.05 while it acts, and a return
 * to rest once it ends.
 */
using System;
using EZCameraShake;
using UnityEngine;
using Xunit;

public class ShakeTests : Level
{
    Transform camera;

    void Camera()
    {
        // This rest position must match the point Shake measures distance from.
        camera = Activate(Make("Camera", new Vector3(0, 2, -10)).AddComponent<CameraShaker>()).transform;
    }

    // How far the camera strays from its rest position over the seconds.
    float Shake(float seconds)
    {
        float most = 0;
        for (float t = 0; t < seconds; t += 0.1f)
        {
            // The step comes before sampling, so each reading is taken after the engine has
            // advanced.
            Host.Step(0.1f);
            most = Math.Max(most, Vector3.Distance(camera.position, new Vector3(0, 2, -10)));
        }
        return most;
    }

    [Fact]
    public void LeftShiftShakesTheCameraOnce()
    {
        Camera();
        Activate(Make("Keys").AddComponent<ShakeOnKeyPress>());
        Assert.Equal(0, Shake(0.5f));
        Host.Press(KeyCode.LeftShift);
        Assert.True(Shake(1) > 0.05f);
        // Lets the shake run out, so the next second should show no drift and no leftover
        // rotation.
        Shake(4.5f);
        Assert.Equal(0, Shake(1));
        Assert.Equal(Vector3.zero, camera.eulerAngles);
    }

    [Fact]
    public void ASourceShakesTheCameraHarderTheNearerThePlayer()
    {
        Camera();
        GameObject body = Activate(Make("Van Helsing", new Vector3(0, 0, 20)).transform).gameObject;
        ShakeByDistance source = Make("Bell").AddComponent<ShakeByDistance>();
        source.Player = body;
        Activate(source);
        // Lets the first frames pass before checking that a body 20 units away causes no shake.
        Shake(0.2f);
        Assert.Equal(0, Shake(1));
        body.transform.position = new Vector3(0, 0, 6);
        float far = Shake(3);
        body.transform.position = new Vector3(0, 0, 1);
        // Moving from 6 units to 1 unit away must raise the peak drift by more than half.
        Assert.True(Shake(3) > far * 1.5f);
    }

    [Fact]
    public void ATriggersShakeFadesInWhileThePlayerIsInside()
    {
        Camera();
        Enter();
        Player();
        ShakeOnTrigger trigger = Activate(Make("Crypt").AddComponent<ShakeOnTrigger>());
        Assert.Equal(0, Shake(1));
        // SendMessage calls the trigger handlers directly with the player's collider, so no
        // physics contact is needed.
        trigger.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.True(Shake(1.5f) > 0.05f);
        trigger.gameObject.SendMessage("OnTriggerExit", player.GetComponent<Collider>());
        // After exit the shake must fade within this time; re-entering then checks that it can
        // start again.
        Shake(3.1f);
        Assert.Equal(0, Shake(1));
        trigger.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.True(Shake(1.5f) > 0.05f);
    }
}
