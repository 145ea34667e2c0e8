/*
 * Checks that a car_agent reaching its waypoints in list order earns 10 for each, that the order
 * wraps from the last waypoint back to the first, and that a wall hit ends the episode at -1 and
 * restarts the agent at a fixed pose facing +z with the order reset to waypoint 0.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CarAgentTest
{
    [Fact]
    public void DrivesThroughTheWaypointsInOrderWrappingAndAWallHitGoesBackToTheFirst()
    {
        Run.NewScene();
        RealCar.car_agent agent = Scenes.CarAgent();
        Input.held.Add(KeyCode.W);
        Engine.Step();
        Assert.Equal(0f, agent.transform.localPosition.x);
        Assert.Equal(new[] { 0f, 0f, 8f }, agent.GetObservations().Skip(6));
        Run.Until(() => agent.GetCumulativeReward() > 5f);
        Assert.InRange(agent.transform.localPosition.z, 3f, 4f);
        Input.held.Clear();

        float reward = agent.GetCumulativeReward();
        foreach (int waypoint in new[] { 1, 2, 0, 1 })
        {
            Place(agent, agent.Target_list[waypoint]);
            Engine.Step();
            // reward += 10 both updates the running total and yields it, so each waypoint in the
            // order 1, 2, 0, 1 must add exactly 10.
            Assert.Equal(reward += 10f, agent.GetCumulativeReward(), 4);
        }

        Place(agent, new Vector3(0f, 0f, 14.5f));
        agent.transform.rotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
        // The +z velocity while facing +x carries the agent into the wall at z 15.
        agent.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 1f);
        Engine.Step();
        Engine.Step();
        Assert.Equal((1, -1f), (agent.CompletedEpisodes, agent.GetCumulativeReward()));
        Engine.Step();
        Assert.Equal((1, new Vector3(0f, 0f, -2.43f), new Vector3(0f, 0f, 1f)), (agent.CompletedEpisodes, agent.transform.localPosition, agent.transform.forward));
        Engine.Step();
        Place(agent, agent.Target_list[1]);
        Engine.Step();
        // After the restart, waypoint 1 out of turn leaves the total negative, while waypoint 0
        // pays again.
        Assert.True(agent.GetCumulativeReward() < 0f);
        Place(agent, agent.Target_list[0]);
        Engine.Step();
        Assert.True(agent.GetCumulativeReward() > 9f);
    }

    static void Place(RealCar.car_agent agent, Vector3 position)
    {
        agent.transform.localPosition = position;
        agent.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }
}
