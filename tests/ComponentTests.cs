/*
 * Three scenario tests drive scripts through the stub engine. Each one builds objects, adds a
 * script, advances frames through Host and then checks positions, velocities, callback order or
 * destruction.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ComponentTests : Game
{
    [Fact]
    public void ScreenShakeJoltsWithinItsRadiusThenReturnsToZero()
    {
        GameObject rig = new GameObject("Camera Rig");
        rig.AddComponent<ScreenShakeEffect>();
        GameObject extra = new GameObject("Second Rig");
        extra.AddComponent<ScreenShakeEffect>();
        Host.RunFrames(2);
        // Only one ScreenShakeEffect is kept. After two frames the second object's component is
        // gone, yet the object itself does not compare equal to null.
        Assert.Null(extra.GetComponent<ScreenShakeEffect>());
        Assert.False(extra == null);

        ScreenShakeEffect.Shake(0.2f, 0.3f);
        // For nine frames the rig sits exactly 0.3 from its rest point, which is the second Shake
        // argument. Two frames later it is back at zero.
        for (int i = 0; i < 9; i++)
        {
            Assert.Equal(0.3f, rig.transform.localPosition.magnitude, 3);
            Host.RunFrame();
        }
        Host.RunFrames(2);
        Assert.Equal(Vector3.zero, rig.transform.localPosition);
    }

    [Fact]
    public void FunBallSpeedsUpOnItsPlaneAndCallsEveryCallbackInOrder()
    {
        GameObject ball = new GameObject("Ball");
        Rigidbody body = ball.AddComponent<Rigidbody>();
        ball.AddComponent<BoxCollider>();
        ZALVATOFunBallController controller = ball.AddComponent<ZALVATOFunBallController>();
        List<string> calls = new List<string>();
        controller.collision_callbacks.Add(c => calls.Add("first " + c.gameObject.name));
        controller.collision_callbacks.Add(c => calls.Add("second " + c.gameObject.name));
        body.velocity = new Vector3(0f, 0f, 1f);
        Press(10, KeyCode.RightArrow, KeyCode.W);
        Assert.Equal(0.2f, body.velocity.x, 4);
        Assert.Equal(0.2f, body.velocity.y, 4);
        Assert.True(ball.transform.position.x > 0f);
        // The starting velocity along z must not move the ball off z = 0.
        Assert.Equal(0f, ball.transform.position.z);

        GameObject wall = new GameObject("Wall");
        wall.AddComponent<BoxCollider>();
        // Half a unit to the right, the two unit boxes overlap, so the next frame's step reports
        // the contact to both callbacks in the order they were added.
        wall.transform.position = ball.transform.position + Vector3.right * 0.5f;
        Host.RunFrame();
        Assert.Equal(new[] { "first Wall", "second Wall" }, calls);
    }

    [Fact]
    public void TimedDestroyRemovesItsObjectAfterTheDuration()
    {
        GameObject puff = new GameObject("Puff");
        puff.AddComponent<TimedDestroy>().duration = 1f;
        // The one-second duration has not run out after 50 frames, but it has after 52.
        Host.RunFrames(50);
        Assert.False(puff == null);
        Host.RunFrames(2);
        Assert.True(puff == null);
    }
}
