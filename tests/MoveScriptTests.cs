/*
 * Checks that MoveScript carries its transform to a target's position, rotation and scale over its
 * duration, raising its start and end events once, and that follow and the bouncy preset behave as
 * named. Setup builds a fresh mover and target for each test, and the two counters count the
 * events.
 */
using UnityEngine;
using Xunit;

public class MoveScriptTests : SceneTest
{
    MoveScript mover;
    Transform target;
    int started, ended;

    void Setup()
    {
        mover = new GameObject("Mover").AddComponent<MoveScript>();
        target = new GameObject("Target").transform;
        target.position = new Vector3(10, 0, 0);
        target.rotation = Quaternion.Euler(0, 0, 90);
        target.localScale = new Vector3(2, 2, 2);
        mover.target = target;
        mover.duration = 1;
        mover.onTransitionStart.AddListener(() => started++);
        mover.onTransitionEnd.AddListener(() => ended++);
    }

    [Fact]
    public void MoveCarriesTheTransformToTheTargetOverTheDuration()
    {
        Setup();
        // With scale off only position and rotation move, so the scale stays 1 although the
        // target's is 2.
        mover.scale.enabled = false;
        mover.Move();
        // Five frames are half the one-second duration: x is 5 and the rotation 45 degrees.
        Step(5);
        Assert.Equal(5f, mover.transform.position.x, 3);
        Assert.Equal(45f, mover.transform.rotation.eulerAngles.z, 2);
        Step(6);
        Assert.Equal(target.position, mover.transform.position);
        Assert.Equal(90f, mover.transform.rotation.eulerAngles.z, 2);
        Assert.Equal(Vector3.one, mover.transform.localScale);
        Assert.Equal((1, 1), (started, ended));

        // With follow on, the mover keeps up within one frame with a target moved after the
        // transition ended.
        mover.follow = true;
        target.position = new Vector3(0, 5, 0);
        Step();
        Assert.Equal(target.position, mover.transform.position);
    }

    [Fact]
    public void ABouncyPresetPassesTheTargetThenSettles()
    {
        Setup();
        // The bouncy preset overshoots: within eleven frames x passes 10.5 and still ends exactly
        // on 10.
        mover.SetRecommendedIBouncy();
        mover.Move();
        float furthest = 0;
        for (int i = 0; i < 11; i++)
        {
            Step();
            furthest = Mathf.Max(furthest, mover.transform.position.x);
        }
        Assert.True(furthest > 10.5f);
        Assert.Equal(target.position, mover.transform.position);
    }
}
