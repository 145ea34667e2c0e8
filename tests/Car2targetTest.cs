/*
 * Drives a car2target agent through one scripted run, then checks that its spawns keep clear of a
 * blocker. Place moves and turns the agent and zeroes its velocity, so each staged pose starts
 * from rest and the next step's reward reflects that pose alone.
 */
using UnityEngine;
using Xunit;

public class Car2targetTest
{
    [Fact]
    public void FacingPaysAndTurningAwayResetsThenNearingEndsAndAWallHitEndsAtMinusFiveAndRespawns()
    {
        Run.NewScene();
        RealCar.car2target agent = Scenes.Car2target();
        // Starting outside the 12 radius shows that the first step's reset brings both the agent
        // and the target inside it.
        agent.transform.localPosition = new Vector3(14f, 0f, 14f);
        Engine.Step();
        Assert.Equal((12f, 15f), (agent.SpawnRadius, agent.Scale));
        Assert.True(Mathf.Abs(agent.transform.localPosition.x) <= 12f && Mathf.Abs(agent.transform.localPosition.z) <= 12f);
        Assert.True(Mathf.Abs(agent.Target.localPosition.x) <= 12f && Mathf.Abs(agent.Target.localPosition.z) <= 12f);
        Assert.Equal(0, agent.CompletedEpisodes);

        Place(agent, new Vector3(0f, 0f, -11f), 0f);
        agent.Target.localPosition = new Vector3(0f, 0.5f, 0f);
        float before = agent.GetCumulativeReward();
        Engine.Step();
        // Facing the target adds 1 and each step costs 10/1000, so the total rises by 0.99.
        Assert.Equal(before + 1f - 10f / 1000f, agent.GetCumulativeReward(), 4);
        Place(agent, new Vector3(0f, 0f, -11f), 180f);
        Engine.Step();
        // Turned away, the total is replaced rather than added to: -1 less the step cost gives
        // -1.01.
        Assert.Equal(-1f - 10f / 1000f, agent.GetCumulativeReward(), 4);

        Place(agent, new Vector3(0f, 0f, -11f), 0f);
        Input.held.Add(KeyCode.W);
        float last;
        do
        {
            last = agent.GetCumulativeReward();
            Engine.Step();
        }
        while (agent.CompletedEpisodes == 0 && agent.StepCount < 100);
        // Because last is read before each step, the episode-ending step is shown to add exactly
        // 2; StepCount bounds the loop at 100 frames.
        Assert.Equal(last + 2f, agent.GetCumulativeReward(), 4);
        Assert.InRange(agent.transform.localPosition.z, -10.5f, -9f);

        Input.held.Clear();
        Engine.Step();
        Assert.Equal(1, agent.CompletedEpisodes);
        Place(agent, new Vector3(0f, 0f, -14.5f), 180f);
        agent.Target.localPosition = new Vector3(0f, 0.5f, 12f);
        Engine.Step();
        Engine.Step();
        // Backing into the wall ends episode two with the total set to exactly -5.
        Assert.Equal((2, -5f), (agent.CompletedEpisodes, agent.GetCumulativeReward()));
        Engine.Step();
        Assert.True(Mathf.Abs(agent.transform.localPosition.x) <= 12f && Mathf.Abs(agent.transform.localPosition.z) <= 12f);
    }

    [Fact]
    public void TheTargetAndTheRespawnedAgentLandClearOfABoxOnTheLayerMask()
    {
        Run.NewScene();
        RealCar.car2target agent = Scenes.Car2target();
        agent.MaxStep = 1;
        // Centred at x -6 with width 12, the box covers x from -12 to 0; a MaxStep of 1 forces a
        // fresh spawn on each step.
        Run.Blocker(8, new Vector3(-6f, 0f, 0f), new Vector3(12f, 2f, 30f));
        for (int i = 0; i < 50; i++)
        {
            Engine.Step();
            Assert.True(agent.transform.localPosition.x >= 1f && agent.Target.localPosition.x >= 1f);
        }
    }

    static void Place(RealCar.car2target agent, Vector3 position, float heading)
    {
        agent.transform.localPosition = position;
        agent.transform.rotation = Quaternion.Euler(new Vector3(0f, heading, 0f));
        agent.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }
}
