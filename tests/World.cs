using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine with its own save folder, and builds what a scene holds.
/// </summary>
public abstract class World : IDisposable
{
    protected static readonly string Data = Path.Combine(AppContext.BaseDirectory, "data");
    readonly string saves = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());

    protected World()
    {
        Host.Reset();
        Application.persistentDataPath = saves;
        UnityEngine.Random.InitState(7);
    }

    public void Dispose()
    {
        Host.Reset();
        if (Directory.Exists(saves)) Directory.Delete(saves, true);
    }

    protected static void Run(float seconds)
    {
        for (float t = 0; t < seconds - 1e-4f; t += 0.1f) Host.Step(0.1f);
    }

    // A scene's root object is built inactive; Activate wakes it once its fields are set.
    protected static GameObject Make(string name, Vector3 position = default, Transform parent = null)
    {
        GameObject gameObject = new GameObject(name);
        if (parent == null) gameObject.SetActive(false);
        gameObject.transform.SetParent(parent);
        gameObject.transform.position = position;
        return gameObject;
    }

    protected static T Activate<T>(T component) where T : Component
    {
        component.gameObject.SetActive(true);
        return component;
    }
}
