/*
 * Pushes a roller ball with D onto a target at x 3 for a total of exactly 1, then keeps pushing
 * until it falls off the edge below y 0, ending episode two at 0, after which it restarts at (0,
 * 0.5, 0).
 */
using UnityEngine;
using Xunit;

public class RollerTest
{
    [Fact]
    public void BallPushedOntoTargetWinsThenFallsOffTheEdgeAndRestartsAtTheCentre()
    {
        Run.NewScene();
        roller agent = Scenes.Roller();
        Engine.Step();
        agent.Target.localPosition = new Vector3(3f, 0.5f, 0f);
        Input.held.Add(KeyCode.D);
        Run.Until(() => agent.CompletedEpisodes == 1);
        Assert.Equal(1f, agent.GetCumulativeReward());
        Assert.InRange(agent.transform.position.x, 1.58f, 2f);

        Run.Until(() => agent.CompletedEpisodes == 2);
        Assert.True(agent.transform.position.y < 0f && agent.transform.position.x > 5f);
        Assert.Equal(0f, agent.GetCumulativeReward());
        Input.held.Clear();
        Engine.Step();
        Assert.Equal(new Vector3(0f, 0.5f, 0f), agent.transform.position);
    }
}
