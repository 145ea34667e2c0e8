/*
 * Tests the script123 obstacle scene. Each episode start places the agent within 2 of the centre
 * and replaces the obstacles with a new set of six static and three dynamic ones under the agent's
 * parent. Their scales are whole numbers from 1 to 4, and each dynamic one has a mass of 100 per
 * unit of volume. The spawn avoids a box on layer 9, and the RandomWalk cubes move and turn freely
 * but, against a wall, hold still and turn 3.6 degrees in a single step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ObstaclesTest
{
    [Fact]
    public void EachEpisodeStartPlacesTheAgentAndReplacesTheObstacles()
    {
        Run.NewScene();
        script123.test agent = Scenes.Obstacles();
        Engine.Step();
        Assert.True(Mathf.Abs(agent.transform.localPosition.x) <= 2f && Mathf.Abs(agent.transform.localPosition.z) <= 2f);
        GameObject[] first = Obstacles();
        Assert.Equal(6, first.Count(o => o.CompareTag("staticObstacle")));
        Assert.Equal(3, first.Count(o => o.CompareTag("dynamicObstacle")));
        foreach (GameObject o in first)
        {
            Vector3 position = o.transform.localPosition, scale = o.transform.localScale;
            Assert.Same(agent.transform.parent, o.transform.parent);
            Assert.True(Mathf.Abs(position.x) <= 47f && Mathf.Abs(position.z) <= 47f);
            Assert.All(new[] { scale.x, scale.y, scale.z }, s => Assert.True(s == (int)s && s >= 1f && s <= 4f));
            if (o.CompareTag("dynamicObstacle"))
            {
                // Mass scales with volume; for example, a 2 x 3 x 1 cube weighs 600.
                Assert.Equal(100f * scale.x * scale.y * scale.z, o.GetComponent<Rigidbody>().mass);
            }
        }

        Run.Until(() => agent.CompletedEpisodes == 1);
        Engine.Step();
        GameObject[] second = Obstacles();
        Assert.Equal(9, second.Length);
        // No object from the first episode remains after the second start.
        Assert.Empty(second.Intersect(first));
    }

    [Fact]
    public void TheAgentSpawnsClearOfABoxOnItsLayerMask()
    {
        Run.NewScene();
        script123.test agent = Scenes.Obstacles();
        agent.MaxStep = 1;
        // The blocker covers 0 to 2 on both x and z, the quarter of the spawn square where both
        // coordinates are positive.
        Run.Blocker(9, new Vector3(1f, 0f, 1f), new Vector3(2f, 2f, 2f));
        for (int i = 0; i < 50; i++)
        {
            Engine.Step();
            Assert.True(agent.transform.localPosition.x <= -1f || agent.transform.localPosition.z <= -1f);
        }
    }

    [Fact]
    public void DynamicCubesWalkAndTurnAtRandomAndSpinInPlaceWhileTouchingAWall()
    {
        Run.NewScene();
        Scenes.Obstacles();
        Engine.Step();
        var walker = Object.FindObjectsOfType<script123.RandomWalk>()[0];
        Vector3 position = walker.transform.position, forward = walker.transform.forward;
        for (int i = 0; i < 30; i++)
        {
            Engine.Step();
        }
        Assert.NotEqual(position, walker.transform.position);
        Assert.NotEqual(0f, Vector3.Angle(forward, walker.transform.forward));

        Rigidbody body = walker.GetComponent<Rigidbody>();
        // x 49.5 is meant to put the walker against a wall; velocity is zeroed after one step, so
        // the next step shows only the spin.
        walker.transform.localPosition = new Vector3(49.5f, walker.transform.localPosition.y, 0f);
        Engine.Step();
        body.velocity = Vector3.zero;
        position = walker.transform.position;
        forward = walker.transform.forward;
        Engine.Step();
        Assert.Equal(position, walker.transform.position);
        Assert.Equal(3.6f, Vector3.Angle(forward, walker.transform.forward), 3);
    }

    /// <summary>
    /// Collects every object tagged staticObstacle or dynamicObstacle, reached through the scene's
    /// transforms.
    /// </summary>
    static GameObject[] Obstacles() => Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
        .Where(o => o.CompareTag("staticObstacle") || o.CompareTag("dynamicObstacle")).ToArray();
}
