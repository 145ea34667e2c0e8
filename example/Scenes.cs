using System.Collections.Generic;
using UnityEngine;
using Unity.MLAgents;
using Unity.MLAgents.Policies;
using UnityStandardAssets.Vehicles.Car;
using Common;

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
        var agent = Body<roller>("RollerAgent", 2, 0);
        agent.Target = new GameObject("Target").transform;
        return agent;
    }

    /// <summary>
    /// A floor, a car agent driven by two continuous actions, and its target.
    /// </summary>
    public static carcon Carcon()
    {
        Floor(20f);
        var agent = Body<carcon>("CarAgent", 2, 0);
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
        var agent = Body<carconavoid>("CarAgent", 2, 0);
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
        var agent = Body<Robot>("Robot", 0, 1);
        agent.Target = new GameObject("Target").transform;
        return agent;
    }

    /// <summary>
    /// An area of size 30 with four walls tagged wall, a car agent inside it, and a target tagged target;
    /// spawning avoids the walls' layer.
    /// </summary>
    public static RealCar.car2target Car2target()
    {
        GameObject area = Area("wall");
        var agent = Car<RealCar.car2target>();
        agent.transform.parent = area.transform;
        agent.Target = new GameObject("Target") { tag = "target" }.transform;
        agent.LayerMask = 1 << WallLayer;
        return agent;
    }

    /// <summary>
    /// An area of size 30 with four walls tagged env, and a car agent with three waypoints.
    /// </summary>
    public static RealCar.car_agent CarAgent()
    {
        Area("env");
        var agent = Car<RealCar.car_agent>();
        agent.Target_list = new List<Vector3> { new Vector3(0f, 0f, 8f), new Vector3(10f, 0f, 8f), new Vector3(10f, 0f, -8f) };
        return agent;
    }

    const int WallLayer = 8;

    /// <summary>
    /// An area of size 100 with four walls tagged wall, whose ObstacleController spawns from inactive
    /// prefabs, and a child agent that has it regenerate the obstacles each episode.
    /// </summary>
    public static script123.test Obstacles()
    {
        GameObject area = Area("wall", 100f);
        var controller = area.AddComponent<script123.ObstacleController>();
        controller.staticCube = Prefab("StaticCube", "staticObstacle");
        controller.staticCylinder = Prefab("StaticCylinder", "staticObstacle");
        controller.dynamicCube = Prefab("DynamicCube", "dynamicObstacle");
        controller.dynamicCube.AddComponent<Rigidbody>();
        var walk = controller.dynamicCube.AddComponent<script123.RandomWalk>();
        walk.rangeWS = new Vector2(-0.01f, 0.02f);
        walk.rangeAD = new Vector2(-1f, 1f);
        controller.staticNum = 6;
        controller.dynamicNum = 3;
        controller.m_LayerMask = 1 << ObstacleLayer;
        var agent = Body<script123.test>("Agent", 0, 0, 0f);
        agent.transform.parent = area.transform;
        agent.MaxStep = 100;
        agent.LayerMask = 1 << ObstacleLayer | 1 << WallLayer;
        return agent;
    }

    /// <summary>
    /// An object whose CreateBoxs makes boxes from an inactive box prefab.
    /// </summary>
    public static CreateBoxs Boxes()
    {
        var creator = new GameObject("BoxCreator").AddComponent<CreateBoxs>();
        creator.goPrefab = Prefab("Box", "Untagged");
        return creator;
    }

    const int ObstacleLayer = 9;

    /// <summary>
    /// An inactive unit box on the obstacle layer, for Instantiate to copy.
    /// </summary>
    static GameObject Prefab(string name, string tag)
    {
        GameObject prefab = Box(name, Vector3.zero, new Vector3(1f, 1f, 1f), tag);
        prefab.layer = ObstacleLayer;
        prefab.SetActive(false);
        return prefab;
    }

    /// <summary>
    /// An area object of that size at the origin, its floor's top at y -0.5, and four walls around it.
    /// </summary>
    static GameObject Area(string wallTag, float size = 30f)
    {
        var area = new GameObject("Area");
        area.AddComponent<GetAreaInfo>().Size = new Vector3(size, 0f, size);
        Floor(size, -0.5f);
        foreach (float side in new[] { -size / 2f, size / 2f })
        {
            Box("Wall", new Vector3(side, 0.5f, 0f), new Vector3(1f, 2f, size), wallTag).layer = WallLayer;
            Box("Wall", new Vector3(0f, 0.5f, side), new Vector3(size, 2f, 1f), wallTag).layer = WallLayer;
        }
        return area;
    }

    /// <summary>
    /// A car agent centred at y 0, driven through a CarController by two continuous actions.
    /// </summary>
    static T Car<T>() where T : Agent, new()
    {
        var agent = Body<T>("Car", 2, 0, 0f);
        agent.gameObject.AddComponent<CarController>();
        return agent;
    }

    /// <summary>
    /// A square floor of that size, centred on the origin, its top at that height.
    /// </summary>
    static void Floor(float size, float top = 0f)
    {
        Box("Floor", new Vector3(0f, top - 0.5f, 0f), new Vector3(size, 1f, size));
    }

    /// <summary>
    /// An agent on a unit box at that height with a Rigidbody and its action sizes, MaxStep 1000.
    /// </summary>
    static T Body<T>(string name, int continuousActions, int discreteBranches, float y = 0.5f) where T : Agent, new()
    {
        var body = Box(name, new Vector3(0f, y, 0f), new Vector3(1f, 1f, 1f));
        body.AddComponent<Rigidbody>();
        var parameters = body.AddComponent<BehaviorParameters>();
        parameters.ContinuousActions = continuousActions;
        parameters.DiscreteBranches = discreteBranches;
        var agent = body.AddComponent<T>();
        agent.MaxStep = 1000;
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
