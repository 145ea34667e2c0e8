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
        Floor(10f);
        var agent = Body("RollerAgent", 2, 0).AddComponent<roller>();
        agent.MaxStep = 1000;
        agent.Target = new GameObject("Target").transform;
        return agent;
    }

    /// <summary>
    /// A floor, a car agent driven by two continuous actions, and its target.
    /// </summary>
    public static carcon Carcon()
    {
        Floor(20f);
        var agent = Body("CarAgent", 2, 0).AddComponent<carcon>();
        agent.MaxStep = 1000;
        agent.Target = new GameObject("Target").transform;
        return agent;
    }

    /// <summary>
    /// The carcon floor and car with two targets, a static box tagged obs in the middle, and a box
    /// tagged dyobs that its script pushes across.
    /// </summary>
    public static carconavoid Carconavoid()
    {
        Floor(20f);
        var agent = Body("CarAgent", 2, 0).AddComponent<carconavoid>();
        agent.MaxStep = 1000;
        agent.Target1 = new GameObject("Target1").transform;
        agent.Target2 = new GameObject("Target2").transform;
        Box("Obstacle", new Vector3(0f, 0.5f, 4f), new Vector3(1f, 1f, 4f), "obs");
        var moving = Box("MovingObstacle", new Vector3(5f, 0.5f, 4f), new Vector3(1f, 1f, 1f), "dyobs");
        moving.AddComponent<Rigidbody>().mass = 50f;
        moving.AddComponent<dyobs>();
        return agent;
    }

    /// <summary>
    /// A floor, a robot agent with one discrete action branch, and its target.
    /// </summary>
    public static Robot Robot()
    {
        Floor(20f);
        var agent = Body("Robot", 0, 1).AddComponent<Robot>();
        agent.MaxStep = 1000;
        agent.Target = new GameObject("Target").transform;
        return agent;
    }

    /// <summary>
    /// A square floor of that size, centred on the origin, its top at y 0.
    /// </summary>
    static void Floor(float size)
    {
        Box("Floor", new Vector3(0f, -0.5f, 0f), new Vector3(size, 1f, size));
    }

    /// <summary>
    /// A unit box on the floor with a Rigidbody and the action sizes of its agent.
    /// </summary>
    static GameObject Body(string name, int continuousActions, int discreteBranches)
    {
        var body = Box(name, new Vector3(0f, 0.5f, 0f), new Vector3(1f, 1f, 1f));
        body.AddComponent<Rigidbody>();
        var parameters = body.AddComponent<BehaviorParameters>();
        parameters.ContinuousActions = continuousActions;
        parameters.DiscreteBranches = discreteBranches;
        return body;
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
