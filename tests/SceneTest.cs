using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene and time, with a PlayerPrefs file of its own.</summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        PlayerLoop.Reset();
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
    }

    public void Dispose() { File.Delete(PlayerPrefs.path); }

    /// <summary>T on a new inactive object, so fields can be set before Awake; Activate wakes it.</summary>
    protected static T Add<T>(params Type[] others) where T : Component
    {
        var go = new GameObject(typeof(T).Name, others);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    protected static T Activate<T>(T c) where T : Component
    {
        c.gameObject.SetActive(true);
        return c;
    }

    protected static void Step(int frames = 1, float dt = 0.1f) { PlayerLoop.Step(dt, frames); }

    protected static AnimationCurve Linear() { return new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1)); }
}

/// <summary>Records the messages FlowManager and BulletManager send to screen objects.</summary>
public class Recorder : MonoBehaviour
{
    public List<string> calls = new List<string>();
    void Pop() { calls.Add("Pop"); }
    void Unpop() { calls.Add("Unpop"); }
}
