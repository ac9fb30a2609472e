/*
 * Checks the small helpers: Interpolator timing from enable, Follow's offset handling, agreement
 * between the cached and direct Bezier forms, and the CoroutineUtils waits, including the skip
 * flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class UtilityTests : SceneTest
{
    [Fact]
    public void InterpolatorMovesAlongItsCurveFromEnable()
    {
        // These frames pass before the interpolator exists, so the positions below measure time
        // from its enable rather than from scene start.
        Step(3);
        var interpolator = Add<Interpolator>();
        interpolator.positionEnd = new Vector3(10, 0, 0);
        interpolator.positionCurve = Linear();
        Activate(interpolator);
        Assert.Equal(Vector3.zero, interpolator.transform.localPosition);
        Step(5);
        // With a linear curve, five steps give half of the end value 10. Fifteen steps in total
        // still give 10, so motion holds at the end.
        Assert.Equal(5f, interpolator.transform.localPosition.x, 3);
        Step(10);
        Assert.Equal(10f, interpolator.transform.localPosition.x, 3);
    }

    [Fact]
    public void FollowKeepsTheOffsetInTheParentsSpaceAndTheAxesItDoesNotFollow()
    {
        var parent = new GameObject("Parent").transform;
        parent.localScale = new Vector3(2, 2, 2);
        parent.rotation = Quaternion.Euler(0, 0, 90);
        var leader = new GameObject("Leader").transform;
        leader.position = new Vector3(5, 5, 5);
        leader.rotation = Quaternion.Euler(0, 30, 0);
        var follow = Add<Follow>();
        follow.transform.SetParent(parent);
        follow.transform.position = new Vector3(0, 0, -1);
        follow.toFollow = leader;
        follow.offset = new Vector3(1, 0, 0);
        follow.followZ = false;
        Activate(follow);
        // The offset is turned into the parent's space. Rotated 90° about z it points along y, and
        // scale 2 makes it (0, 2, 0). Added to the leader's (5, 5, 5) with z kept at −1, this
        // gives (5, 7, −1).
        Assert.Equal(new Vector3(5, 7, -1), follow.transform.position);
        leader.position = new Vector3(1, 1, 1);
        Step();
        Assert.Equal(new Vector3(1, 3, -1), follow.transform.position);
        // The y rotation follows the leader's 30°.
        Assert.Equal(30f, follow.transform.rotation.eulerAngles.y, 2);
    }

    [Fact]
    public void BezierCachedAndDirectFormsAgree()
    {
        float[] cache = Bezier.CacheCubic(0.3f);
        Assert.Equal(Bezier.Cubic(0.3f, 1f, 5f, -2f, 4f), Bezier.Cubic(cache, 1f, 5f, -2f, 4f), 5);
        Assert.Equal(Bezier.Cubic(0.3f, Vector2.zero, new Vector2(1, 2), new Vector2(3, 1), new Vector2(4, 0)), Bezier.Cubic(cache, Vector2.zero, new Vector2(1, 2), new Vector2(3, 1), new Vector2(4, 0)));
        Assert.Equal(Bezier.Cubic(0.3f, Vector3.zero, Vector3.up, Vector3.right, Vector3.one), Bezier.Cubic(cache, Vector3.zero, Vector3.up, Vector3.right, Vector3.one));
        // For control values 0, 0, 1, 1, the cubic weights give 3 × 0.5 × 0.25 + 0.125 = 0.5.
        Assert.Equal(0.5f, Bezier.Cubic(0.5f, 0f, 0f, 1f, 1f), 5);
    }

    static IEnumerator AwaitTheWaits(MonoBehaviour runner, List<int> resumed)
    {
        yield return runner.StartCoroutine(CoroutineUtils.WaitForSecondsSkippable(1));
        resumed.Add(Time.frameCount);
        yield return CoroutineUtils.WaitForRealTime(0.5f);
        resumed.Add(Time.frameCount);
        yield return CoroutineUtils.WaitForSecondsSkippable(10);
        resumed.Add(Time.frameCount);
    }

    [Fact]
    public void AwaitedWaitsResumeAfterTheirSecondsOrTheFrameAfterSkip()
    {
        var runner = new GameObject("Runner").AddComponent<Timer>();
        var resumed = new List<int>();
        Step(8, 0.25f);
        runner.StartCoroutine(AwaitTheWaits(runner, resumed));
        Step(4, 0.25f);
        // The coroutine starts at frame 8, so four quarter-second frames end the one-second wait
        // at frame 12. Two more frames finish the half-second real-time wait at 14.
        Assert.Equal(new[] { 12 }, resumed);
        Step(2, 0.25f);
        Assert.Equal(new[] { 12, 14 }, resumed);
        Step(3, 0.25f);
        CoroutineUtils.skip = true;
        Step(1, 0.25f);
        // Skip is set at frame 17, the ten-second wait ends on the next frame, 18, and the flag is
        // cleared once used.
        Assert.Equal(new[] { 12, 14, 18 }, resumed);
        Assert.False(CoroutineUtils.skip);
    }
}
