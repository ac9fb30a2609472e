/*
 * Checks the popper components: Pop runs each from its forward start to its forward end after its
 * delay, Unpop runs the reverse, and siblings are staggered by their index times the child delay.
 * The effects popper plays clips and raises events at its start and end, and skipFirst ignores the
 * first enable or awake.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PopperTests : SceneTest
{
    [Fact]
    public void PoppersRunFromStartToEndAfterTheirDelaysStaggeredBySiblingIndex()
    {
        var panel = new GameObject("Panel");
        var children = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            children[i] = new GameObject("Child " + i);
            children[i].transform.SetParent(panel.transform);
            var scale = children[i].AddComponent<ScalePopper2>();
            // fwEnd and rvStart are set alike so Unpop starts where Pop ended; the start values
            // stay zero, as the second child shows.
            scale.fwEnd = scale.rvStart = 1;
            scale.fwDuration = scale.rvDuration = 1;
            // fwChildDelay 0.5 delays each child by 0.5 s per sibling index, so child 0 starts at
            // once and child 1 five frames later.
            scale.fwChildDelay = 0.5f;
            scale.fwScaleCurve = scale.rvScaleCurve = Linear();
            var move = children[i].AddComponent<MovementPopper2>();
            move.fwEnd = move.rvStart = new Vector3(0, 10, 0);
            move.fwDuration = move.rvDuration = 1;
            move.fwChildDelay = 0.5f;
            move.fwCurve = move.rvCurve = Linear();
        }
        var alpha = Add<AlphaPopper2>(typeof(Image));
        alpha.image = alpha.GetComponent<Image>();
        alpha.fwEnd = alpha.rvStart = 1;
        alpha.fwDuration = alpha.rvDuration = 1;
        alpha.fwScaleCurve = alpha.rvScaleCurve = Linear();
        alpha.disableMyself = true;
        Activate(alpha).transform.SetParent(panel.transform);

        // BroadcastMessage calls Pop on every popper under the panel, and the alpha popper sets
        // its start alpha 0 at once.
        panel.BroadcastMessage("Pop");
        Assert.Equal(0f, alpha.image.color.a);
        // Three frames into a one-second linear pop child 0 is 0.3 of the way, scale 0.3 and y 3,
        // while child 1 still waits at zero.
        Step(3);
        Assert.Equal(0.3f, children[0].transform.localScale.x, 3);
        Assert.Equal(3f, children[0].transform.localPosition.y, 3);
        Assert.Equal(Vector3.zero, children[1].transform.localScale);
        Assert.Equal(0.3f, alpha.image.color.a, 3);
        Step(20);
        Assert.All(children, c => Assert.Equal(Vector3.one, c.transform.localScale));
        Assert.All(children, c => Assert.Equal(new Vector3(0, 10, 0), c.transform.localPosition));

        // Unpop starts without a stagger: child 0 is at 0.7 after three frames, everything ends at
        // zero, and disableMyself deactivates the alpha popper at the end.
        panel.BroadcastMessage("Unpop");
        Step(3);
        Assert.Equal(0.7f, children[0].transform.localScale.x, 3);
        Step(20);
        Assert.All(children, c => Assert.Equal(Vector3.zero, c.transform.localScale));
        Assert.Equal(0f, alpha.image.color.a);
        Assert.False(alpha.gameObject.activeSelf);
    }

    [Fact]
    public void EffectsPopperPlaysItsClipsRaisesItsEventsAndSkipsTheFirstEnable()
    {
        // Each clip is 44100 samples at 44100 Hz, one second long, so the end clip is still
        // playing when checked.
        var popper = Add<EffectsPopper>(typeof(AudioSource));
        popper.audioSource = popper.GetComponent<AudioSource>();
        popper.fwPlayStart = AudioClip.Create("start", 44100, 1, 44100, false);
        popper.fwPlayEnd = AudioClip.Create("end", 44100, 1, 44100, false);
        popper.fwDelay = popper.fwDuration = 0.5f;
        // With skipFirst the activation at start is ignored, so twelve frames pass with no event.
        popper.onEnable = popper.skipFirst = true;
        string said = "";
        popper.fwEventStart.AddListener(() => said += "start ");
        popper.fwEventEnd.AddListener(() => said += "end");
        Activate(popper);
        Step(12);
        Assert.Equal("", said);

        // The second enable plays: after the 0.5 s delay comes the start clip and event, and 0.5 s
        // later the end clip and event.
        popper.gameObject.SetActive(false);
        popper.gameObject.SetActive(true);
        Step(5);
        Assert.Equal("start ", said);
        Assert.Equal(popper.fwPlayStart, popper.audioSource.clip);
        Step(5);
        Assert.Equal("start end", said);
        Assert.True(popper.audioSource.isPlaying && popper.audioSource.clip == popper.fwPlayEnd);

        var skipped = Add<ScalePopper2>();
        // With skipFirst the only awake is ignored, so the scale never leaves 1.
        skipped.onAwake = skipped.skipFirst = true;
        skipped.fwEnd = 2;
        skipped.fwDuration = 1;
        skipped.fwScaleCurve = Linear();
        Activate(skipped);
        Step(12);
        Assert.Equal(Vector3.one, skipped.transform.localScale);
    }
}
