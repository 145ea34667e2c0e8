/*
 * Holds W so a carcon agent drives onto a target for 1 less 0.001 per step, then adds D so it
 * circles out of the area, ending that episode at -1.001.
 */
using UnityEngine;
using Xunit;

public class CarconTest
{
    [Fact]
    public void DrivesOntoTheTargetForPlusOneThenTurnsOutOfTheAreaForMinusOne()
    {
        Run.NewScene();
        carcon agent = Scenes.Carcon();
        Engine.Step();
        agent.transform.localPosition = new Vector3(0f, 0.5f, 0f);
        agent.Target.localPosition = new Vector3(0f, 0.5f, 4f);
        Input.held.Add(KeyCode.W);
        Run.Until(() => agent.CompletedEpisodes == 1);
        Assert.InRange(agent.transform.position.z, 2.7f, 2.9f);
        Assert.Equal(1f - agent.StepCount / 1000f, agent.GetCumulativeReward(), 4);

        Input.held.Add(KeyCode.D);
        Engine.Step();
        agent.Target.localPosition = new Vector3(-8f, 0.5f, -8f);
        Run.Until(() => agent.CompletedEpisodes == 2);
        // The heading away from +z matches the step count, about one degree per step while D is
        // held.
        Assert.Equal(agent.StepCount, Vector3.Angle(new Vector3(0f, 0f, 1f), agent.transform.forward), 2);
        Assert.Equal(-1f - 1f / 1000f, agent.GetCumulativeReward());
    }
}
