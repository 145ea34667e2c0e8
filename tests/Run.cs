using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Steps the scene the way the start does.
/// </summary>
static class Run
{
    /// <summary>A new, empty scene with no key held and a fixed random sequence.</summary>
    public static void NewScene()
    {
        Engine.Clear();
        Input.held.Clear();
        UnityEngine.Random.InitState(7);
    }

    /// <summary>Steps until the condition holds, at most that many frames; fails if it never does.</summary>
    public static void Until(Func<bool> done, int frames = 500)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            Engine.Step();
        }
        Assert.True(done());
    }

    /// <summary>A box collider on that layer, for a spawn to keep clear of.</summary>
    public static void Blocker(int layer, Vector3 position, Vector3 scale)
    {
        var box = new GameObject("Blocker") { layer = layer };
        box.transform.localPosition = position;
        box.transform.localScale = scale;
        box.AddComponent<BoxCollider>();
    }
}
