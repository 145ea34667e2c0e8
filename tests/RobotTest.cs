/*
 * Checks that a Robot agent starts at a fixed pose facing +z, that 108 steps holding D turn it
 * 43.2 degrees (0.4 per step), and that backing up with S reaches the target within 40 steps for 1
 * less 0.001 per step.
 */
using UnityEngine;
using Xunit;

public class RobotTest
{
    [Fact]
    public void NoKeyChangesNothingThenTurnsAndBacksOntoTheFixedTarget()
    {
        Run.NewScene();
        Robot agent = Scenes.Robot();
        Engine.Step();
        Assert.Equal(new Vector3(3.01f, 0.5f, 2.84f), agent.transform.position);
        Assert.Equal(0f, Vector3.Angle(new Vector3(0f, 0f, 1f), agent.transform.forward));

        Input.held.Add(KeyCode.D);
        for (int i = 0; i < 108; i++)
        {
            Engine.Step();
        }
        Assert.Equal(43.2f, Vector3.Angle(new Vector3(0f, 0f, 1f), agent.transform.forward), 2);
        Input.held.Clear();
        Input.held.Add(KeyCode.S);
        Run.Until(() => agent.CompletedEpisodes == 1, 40);
        Assert.Equal(1f - agent.StepCount / 1000f, agent.GetCumulativeReward(), 4);
    }
}
