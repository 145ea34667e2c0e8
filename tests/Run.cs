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
}
