/*
 * Checks that the box scene holds exactly six box colliders after two steps, each at height 0.5
 * and within 4.5 of the origin on x and z.
 */
using UnityEngine;
using Xunit;

public class BoxesTest
{
    [Fact]
    public void SixBoxesAppearAtRandomWithinFourAndAHalfOnStartOnly()
    {
        Run.NewScene();
        Scenes.Boxes();
        Engine.Step();
        Engine.Step();
        BoxCollider[] boxes = Object.FindObjectsOfType<BoxCollider>();
        Assert.Equal(6, boxes.Length);
        Assert.All(boxes, b => Assert.True(b.transform.position.y == 0.5f
            && Mathf.Abs(b.transform.position.x) <= 4.5f && Mathf.Abs(b.transform.position.z) <= 4.5f));
    }
}
