using UnityEngine;
using Unity.MLAgents.Policies;

/// <summary>
/// One builder a scene: the plainest objects that let its scripts run, as the inspector would set them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// A floor, a ball agent pushed by two continuous actions, and its target.
    /// </summary>
    public static roller Roller()
    {
        Box("Floor", new Vector3(0f, -0.5f, 0f), new Vector3(10f, 1f, 10f));
        var ball = Box("RollerAgent", new Vector3(0f, 0.5f, 0f), new Vector3(1f, 1f, 1f));
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<BehaviorParameters>().ContinuousActions = 2;
        var agent = ball.AddComponent<roller>();
        agent.MaxStep = 1000;
        agent.Target = new GameObject("Target").transform;
        return agent;
    }

    /// <summary>
    /// An object with a box collider at that place and size.
    /// </summary>
    static GameObject Box(string name, Vector3 position, Vector3 scale, string tag = "Untagged")
    {
        var box = new GameObject(name) { tag = tag };
        box.transform.localPosition = position;
        box.transform.localScale = scale;
        box.AddComponent<BoxCollider>();
        return box;
    }
}
