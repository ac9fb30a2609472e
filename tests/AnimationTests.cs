/*
 * Checks the looper, oscillator and fader components by building them on game objects, stepping
 * the scene a set number of frames and reading back transform, audio and image values. Each test
 * wires its components to a Linear curve, starts them with Play or Activate, and compares the
 * values against the curve at the elapsed time; five frames reach half the curve. The looper test
 * also checks that Stop lets a loop run on until it rests, and that WriteEnd, LoadStart and
 * LoadEnd store and restore positions.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AnimationTests : SceneTest
{
    [Fact]
    public void LoopersFollowTheirCurveLoopAndRestAtTheNextWholeCycleAfterStop()
    {
        var curve = Linear();
        // Loop wrap makes the curve repeat past 1, which lets a second cycle begin and lets the
        // position at frame 12 wrap back to 0.2 of the way.
        curve.postWrapMode = WrapMode.Loop;
        // The AudioSource is added with the object so VolumeLooper has a source to drive.
        var go = new GameObject("Looper", typeof(AudioSource));
        var position = go.AddComponent<PositionLooper>();
        position.positionEnd = new Vector3(10, 0, 0);
        position.movementCurve = curve;
        var scale = go.AddComponent<ScaleLooper>();
        scale.scaleStart = Vector3.one;
        scale.scaleEnd = new Vector3(3, 3, 3);
        scale.scaleCurve = curve;
        var rotation = go.AddComponent<RotationLooper>();
        rotation.rotationEnd = new Vector3(0, 0, 90);
        rotation.rotationCurve = curve;
        var volume = go.AddComponent<VolumeLooper>();
        volume.audioSource = go.GetComponent<AudioSource>();
        volume.volumeEnd = 1;
        volume.volumeCurve = curve;
        var events = go.AddComponent<EventLooper>();
        int starts = 0, ends = 0;
        events.onStart.AddListener(() => starts++);
        events.onEnd.AddListener(() => ends++);
        position.Play(); scale.Play(); rotation.Play(); volume.Play(); events.Play();

        // Five frames reach half the curve: x from 0 to 10 gives 5, scale from 1 to 3 gives 2,
        // rotation from 0 to 90 gives 45 and volume from 0 to 1 gives 0.5.
        Step(5);
        Assert.Equal(5f, go.transform.localPosition.x, 2);
        Assert.Equal(2f, go.transform.localScale.y, 2);
        Assert.Equal(45f, go.transform.localEulerAngles.z, 1);
        Assert.Equal(0.5f, volume.audioSource.volume, 2);
        // Twelve frames in all are 1.2 cycles, so the loop has wrapped to 0.2 of the curve and x
        // is 2; entering the second cycle fired onStart a second time.
        Step(7);
        Assert.Equal(2f, go.transform.localPosition.x, 2);
        Assert.Equal(2, starts);

        // After Stop the loopers run on and come to rest at their start values where one whole
        // cycle meets the next; twelve more frames pass that point, onEnd fires once and no third
        // start happens.
        position.Stop(); scale.Stop(); rotation.Stop(); volume.Stop(); events.Stop();
        Step(12);
        Assert.Equal(Vector3.zero, go.transform.localPosition);
        Assert.Equal(Vector3.one, go.transform.localScale);
        Assert.Equal(Vector3.zero, go.transform.localEulerAngles);
        Assert.Equal(0f, volume.audioSource.volume);
        Assert.Equal((2, 1), (starts, ends));

        // WriteEnd stores the current local position as the end, so LoadStart moves the transform
        // to the stored start, still zero, and LoadEnd brings back (1,2,3).
        go.transform.localPosition = new Vector3(1, 2, 3);
        position.WriteEnd();
        position.LoadStart();
        Assert.Equal(Vector3.zero, go.transform.localPosition);
        position.LoadEnd();
        Assert.Equal(new Vector3(1, 2, 3), go.transform.localPosition);
    }

    [Fact]
    public void TheTimersTimeMovesItsOscillators()
    {
        // One Timer drives three oscillators, so pausing, resuming or stopping the timer moves or
        // freezes all of them together.
        var timer = new GameObject("Timer").AddComponent<Timer>();
        var position = Add<PositionOscillator>();
        position.timer = timer;
        position.direction = Vector3.up;
        position.curve = Linear();
        // The position oscillator offsets from its starting local position, so (1,0,0) plus 0.5 up
        // reads (1,0.5,0).
        position.transform.localPosition = new Vector3(1, 0, 0);
        var rotation = Add<RotationOscillator>();
        rotation.timer = timer;
        rotation.axis = Vector3.forward;
        rotation.curve = Linear();
        rotation.factor = 90;
        var scale = Add<ScaleOscillator>();
        scale.timer = timer;
        scale.curve = Linear();
        // speed 0.5 halves the time the scale oscillator sees: five frames put the others at 0.5
        // and the scale at 0.25.
        scale.speed = 0.5f;
        Activate(position); Activate(rotation); Activate(scale);

        Step(5);
        Assert.Equal(new Vector3(1, 0.5f, 0), position.transform.localPosition);
        Assert.Equal(45f, rotation.transform.localEulerAngles.z, 2);
        Assert.Equal(new Vector3(0.25f, 0.25f, 0.25f), scale.transform.localScale);
        timer.Pause();
        // Three paused frames leave y at 0.5; after Resume two more frames add 0.2, giving 0.7.
        Step(3);
        Assert.Equal(0.5f, position.transform.localPosition.y, 3);
        timer.Resume();
        Step(2);
        Assert.Equal(0.7f, position.transform.localPosition.y, 3);
        // Stop takes the time back to zero, which puts the position at its base and the rotation
        // at 0 degrees.
        timer.Stop();
        Assert.Equal(new Vector3(1, 0, 0), position.transform.localPosition);
        Assert.Equal(0f, rotation.transform.localEulerAngles.z, 2);

        // A disabled oscillator stops following the timer: the position stays at its base, while
        // the rotation, two frames from zero, reads 0.2 × 90 = 18 degrees.
        position.enabled = false;
        timer.Resume();
        Step(2);
        Assert.Equal(new Vector3(1, 0, 0), position.transform.localPosition);
        Assert.Equal(18f, rotation.transform.localEulerAngles.z, 2);
    }

    [Fact]
    public void PositionOscillatorAdvancedWandersWithinTheAmplitudeAroundItsBase()
    {
        // copyOnStart takes (5,5,5) as the base; each frame the offset from it must stay within
        // ±amplitude on every axis and change by at most 0.3 per axis.
        var oscillator = Add<PositionOscillatorAdvanced>();
        oscillator.transform.localPosition = new Vector3(5, 5, 5);
        oscillator.copyOnStart = true;
        oscillator.amplitude = 2;
        // OnDrawGizmos is sent so the gizmo drawing is run as well.
        Activate(oscillator).SendMessage("OnDrawGizmos");
        var xs = new List<float>();
        Vector3 previous = Vector3.zero;
        for (int i = 0; i < 100; i++)
        {
            Step();
            // previous starts at zero, so the step check skips frame 0, where moved would be the
            // whole first offset.
            Vector3 offset = oscillator.transform.localPosition - new Vector3(5, 5, 5), moved = offset - previous;
            Assert.True(Mathf.Abs(offset.x) <= 2 && Mathf.Abs(offset.y) <= 2 && Mathf.Abs(offset.z) <= 2);
            // The ease in-out is steepest at 1.5: amplitude 2 × slope 1 × 1.5 × 0.1 s a frame.
            Assert.True(i == 0 || Mathf.Max(Mathf.Abs(moved.x), Mathf.Max(Mathf.Abs(moved.y), Mathf.Abs(moved.z))) <= 0.3001f);
            xs.Add(offset.x);
            previous = offset;
        }
        // A spread above 1 over 100 frames shows the offset really wanders rather than staying
        // put.
        Assert.True(xs.Max() - xs.Min() > 1);
    }

    [Fact]
    public void AlphaLooperOscillatorAndFaderSetAlphaAsTheyDescribe()
    {
        // The looper writes its alpha to both the Image colour and the CanvasGroup.
        var looper = Add<AlphaLooper>(typeof(Image), typeof(CanvasGroup));
        looper.image = looper.GetComponent<Image>();
        looper.canvasGroup = looper.GetComponent<CanvasGroup>();
        looper.minAlpha = 0;
        looper.alphaCurve = Linear();
        Activate(looper);
        var oscillator = Add<AlphaOscillator>(typeof(Image));
        oscillator.minAlpha = 0.2f;
        oscillator.maxAlpha = 0.8f;
        Activate(oscillator);
        // The Fader gets no setup: it starts opaque and has faded to 0 after seven frames.
        var fader = new GameObject("Fader", typeof(Image)).AddComponent<Fader>();
        var faded = fader.GetComponent<Image>();

        Step();
        Assert.True(faded.color.a >= 1);
        // A 0.15 s frame after the first 0.1 s one makes 0.25 s, so the linear looper reads 0.25
        // on both the image and the group.
        Step(1, 0.15f);
        Assert.Equal(0.25f, looper.image.color.a, 3);
        Assert.Equal(0.25f, looper.canvasGroup.alpha, 3);
        Assert.Equal(0.8f, oscillator.GetComponent<Image>().color.a, 3);
        Step(6);
        Assert.Equal(0f, faded.color.a);
        // Once the fade is done, the fader leaves a colour set from outside alone.
        faded.color = new Color(1, 1, 1, 0.7f);
        Step();
        Assert.Equal(0.7f, faded.color.a);
    }
}
