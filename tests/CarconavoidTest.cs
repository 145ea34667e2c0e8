/*
 * Tests a carconavoid agent: reaching Target1 ends the episode at 5 less the step costs, touching
 * an obstacle sets the total to -5 less one step's cost, every reset leaves x at 8.6 or below, and
 * the dyobs box drifts toward -x.
 */
using UnityEngine;
using Xunit;

public class CarconavoidTest
{
    [Fact]
    public void ReachingTarget1PaysFiveAndEachStepTouchingAnObstacleSetsMinusFive()
    {
        Run.NewScene();
        carconavoid agent = Scenes.Carconavoid();
        Engine.Step();
        agent.transform.localPosition = agent.Target1.localPosition + new Vector3(3f, 0f, 0f);
        agent.transform.rotation = Quaternion.Euler(new Vector3(0f, -90f, 0f));
        Input.held.Add(KeyCode.W);
        Run.Until(() => agent.CompletedEpisodes == 1);
        Assert.Equal(5f - agent.StepCount / 1000f, agent.GetCumulativeReward(), 4);

        Input.held.Clear();
        Engine.Step();
        agent.transform.localPosition = new Vector3(0f, 0.5f, 4f);
        Engine.Step();
        Engine.Step();
        // Contact sets rather than adds: a further step on the obstacle keeps the total at -5.001
        // instead of lowering it.
        Assert.Equal(-5f - 1f / 1000f, agent.GetCumulativeReward());
        Engine.Step();
        Assert.Equal(-5f - 1f / 1000f, agent.GetCumulativeReward());

        agent.transform.localPosition = new Vector3(0f, 0.5f, -6f);
        Engine.Step();
        Engine.Step();
        // Off the obstacle, the step cost accrues again, bringing the total to -5.002.
        Assert.Equal(-5f - 2f / 1000f, agent.GetCumulativeReward(), 5);
        agent.transform.localPosition = Object.FindObjectsOfType<dyobs>()[0].transform.position;
        Engine.Step();
        Engine.Step();
        Assert.Equal(-5f - 1f / 1000f, agent.GetCumulativeReward());
        // Touching the moving dyobs box resets the total the same way but, unlike reaching
        // Target1, does not end the episode.
        Assert.Equal(1, agent.CompletedEpisodes);
    }

    [Fact]
    public void EveryEpisodeStartsInsideTheBound()
    {
        Run.NewScene();
        carconavoid agent = Scenes.Carconavoid();
        agent.MaxStep = 1;
        for (int i = 0; i < 200; i++)
        {
            Engine.Step();
            Assert.True(agent.transform.localPosition.x <= 8.6f);
        }
    }

    [Fact]
    public void DyobsBoxDriftsTowardMinusXWithAZPushDrawnEachFrame()
    {
        Run.NewScene();
        Scenes.Carconavoid();
        Rigidbody box = Object.FindObjectsOfType<dyobs>()[0].GetComponent<Rigidbody>();
        float x = box.transform.position.x;
        var zPushes = new System.Collections.Generic.HashSet<float>();
        for (int i = 0; i < 100; i++)
        {
            float z = box.velocity.z;
            Engine.Step();
            zPushes.Add(box.velocity.z - z);
        }
        Assert.True(box.transform.position.x < x - 1f);
        // More than 50 distinct z-velocity changes in 100 frames show that the push is drawn anew
        // each frame rather than fixed.
        Assert.True(zPushes.Count > 50);
    }
}
