/*
 * Builds a scene with a camera, an event system, a Log and two hotspots, then feeds mouse and
 * touch input frame by frame to check which gesture callbacks reach each hotspot's listener.
 * GestureListener records every callback as text and keeps the last result, and each hotspot entry
 * adds its onFinished to finished. Later tests drive single detectors straight from a
 * FingerMetrics list to check their thresholds, and check that input that is blocked, is no
 * gesture, or hits no hotspot reaches no listener.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class GestureListener : MonoBehaviour, IGestureListener
{
    /// <summary>
    /// Callbacks are kept as "kind type" strings so a test can compare the whole sequence at once.
    /// </summary>
    public List<string> heard = new List<string>();
    public GestureResult last;
    public void OnGestureResult(InteractionHotspot h, GestureResult r) { heard.Add("Result " + r.type); last = r; }
    public void OnGestureRevoked(InteractionHotspot h, GestureResult r) { heard.Add("Revoked " + r.type); }
    public void OnGestureCanceled(InteractionHotspot h, GestureResult r) { heard.Add("Canceled " + r.type); }
    public void OnGestureFinished(InteractionHotspot h, GestureResult r) { heard.Add("Finished " + r.type); }
}

public class GestureTests : SceneTest
{
    GestureListener listener;
    InteractionHotspot hotspot, screen;
    int finished;
    Text log;

    /// <summary>
    /// A scene as a game holds it: a camera, an event system, the Log, a hotspot with a 2D collider
    /// on the Interaction layer over the screen's centre (±60 px), and the screen hotspot.
    /// </summary>
    public GestureTests()
    {
        // Layer 8 is named Interaction here, and the hotspots that must be hit are put on it
        // below.
        LayerMask.SetLayerName(8, "Interaction");
        new GameObject("Camera", typeof(Camera));
        new GameObject("EventSystem", typeof(EventSystem));
        var logObject = new GameObject("Log");
        // The Log object is set active only after its tag template, panel and text field are
        // wired.
        logObject.SetActive(false);
        var tag = new GameObject("Tag", typeof(CanvasGroup), typeof(Text));
        tag.SetActive(false);
        var logTag = tag.AddComponent<LogTag>();
        logTag.group = tag.GetComponent<CanvasGroup>();
        logTag.tagField = tag.GetComponent<Text>();
        var logger = logObject.AddComponent<Log>();
        logger.originalTag = logTag;
        logger.tagPanel = new GameObject("Tags", typeof(RectTransform)).GetComponent<RectTransform>();
        log = logger.debugField = new GameObject("Text", typeof(Text)).GetComponent<Text>();
        // The log's text field is moved far to the left, away from the hotspot's area.
        logger.debugField.transform.position = new Vector3(-1000, 0, 0);
        logObject.SetActive(true);

        listener = new GameObject("Listener").AddComponent<GestureListener>();
        // The hotspot takes tap, hold, drag and pinch and the screen hotspot only swipe; the
        // detector gets the screen hotspot for presses that hit no other hotspot.
        hotspot = Hotspot("Hotspot", GestureType.TAP, GestureType.HOLD, GestureType.DRAG, GestureType.PINCH);
        hotspot.gameObject.layer = 8;
        hotspot.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
        screen = Hotspot("Screen", GestureType.SWIPE);
        var detector = Add<GestureDetector>();
        detector.screenHotspot = screen;
        Activate(detector);
        // One frame runs so the detector and hotspots are live before a test presses anything.
        Step(1, 0.05f);
    }

    InteractionHotspot Hotspot(string name, params GestureType[] types)
    {
        var h = Add<InteractionHotspot>();
        h.name = name;
        foreach (var type in types)
        {
            var entry = new GestureHotspotEvent { type = type, listener = listener.gameObject, onFinished = new UnityEvent() };
            entry.onFinished.AddListener(() => finished++);
            h.gestures.Add(entry);
        }
        return Activate(h);
    }

    /// <summary>
    /// Sets the mouse position and left button, then steps the given number of 0.05 s frames.
    /// </summary>
    static void Mouse(float x, float y, bool pressed, int frames = 1)
    {
        Input.mousePosition = new Vector3(x, y);
        Input.SetKey(KeyCode.Mouse0, pressed);
        Step(frames, 0.05f);
    }

    /// <summary>
    /// Each tuple becomes one Touch; calling it with no tuples empties the touch list.
    /// </summary>
    static void Touches(params (int id, float x, float y, TouchPhase phase)[] touches)
    {
        Input.SetTouches(touches.Select(t => new Touch { fingerId = t.id, position = new Vector2(t.x, t.y), phase = t.phase }).ToArray());
        Step(1, 0.05f);
    }

    [Fact]
    public void TapHoldDragSwipeAndPinchReachTheHotspotsListener()
    {
        // At (400,300), inside the hotspot, a press released on the next frame is a tap.
        Mouse(400, 300, true);
        Mouse(400, 300, false);
        Assert.Equal(new[] { "Result TAP" }, listener.heard);

        // Fourteen pressed frames make a hold; a press moved 40 px is a drag whose movement is the
        // offset from the press point; a 200 px move at (100,100), off the hotspot, is a swipe for
        // the screen hotspot. Only hold and drag raise onFinished, so finished is 2.
        Mouse(400, 300, true, 14);
        Mouse(400, 300, false);
        Mouse(400, 300, true);
        Mouse(440, 300, true);
        Assert.Equal(new Vector2(40, 0), listener.last.movement);
        Mouse(450, 300, false);
        Mouse(100, 100, true);
        Mouse(300, 100, true);
        Mouse(300, 100, false);
        Assert.Equal(new[] { "Result TAP", "Result HOLD", "Finished HOLD", "Result DRAG", "Finished DRAG", "Result SWIPE" }, listener.heard);
        Assert.Equal(2, finished);

        listener.heard.Clear();
        // Two fingers 40 px apart spread to 80 px apart, so the pinch scale is 2.
        Touches((0, 380, 300, TouchPhase.Began), (1, 420, 300, TouchPhase.Began));
        Touches((0, 380, 300, TouchPhase.Moved), (1, 460, 300, TouchPhase.Moved));
        Assert.Equal(2f, listener.last.scale, 3);
        Touches((0, 380, 300, TouchPhase.Ended), (1, 460, 300, TouchPhase.Ended));
        Assert.Equal(new[] { "Result PINCH", "Finished PINCH" }, listener.heard);

        // The touch list is emptied before the UI hotspot is tried with the mouse.
        Touches();
        listener.heard.Clear();
        // A UI hotspot with an Image at (450,300) takes the tap for itself, although that point
        // also lies within the collider hotspot's ±60 px, whose listener hears nothing.
        var ui = Add<InteractionHotspot>(typeof(Image), typeof(GestureListener));
        ui.gameObject.layer = 8;
        ui.transform.position = new Vector3(450, 300, 0);
        ui.gestures.Add(new GestureHotspotEvent { type = GestureType.TAP, listener = ui.gameObject, onFinished = new UnityEvent() });
        Activate(ui);
        Mouse(450, 300, true);
        Mouse(450, 300, false);
        Assert.Equal(new[] { "Result TAP" }, ui.GetComponent<GestureListener>().heard);
        Assert.Empty(listener.heard);
    }

    [Fact]
    public void APinchRevokesTheDragOneOfItsFingersStarted()
    {
        // A one-finger move of 40 px starts a drag; when a second finger joins and moves, a pinch
        // takes over and the drag is revoked.
        Touches((0, 400, 300, TouchPhase.Began));
        Touches((0, 360, 300, TouchPhase.Moved));
        Touches((0, 360, 300, TouchPhase.Stationary), (1, 420, 300, TouchPhase.Began));
        Touches((0, 360, 300, TouchPhase.Stationary), (1, 450, 300, TouchPhase.Moved));
        Assert.Equal(new[] { "Result DRAG", "Revoked DRAG", "Result PINCH" }, listener.heard);
    }

    [Fact]
    public void PressesThatAreNoGestureOrReachNoHotspotAreDropped()
    {
        // A 25 px move between press and release is not a tap.
        Mouse(400, 300, true);
        Mouse(425, 300, true);
        Mouse(400, 300, false);
        Assert.DoesNotContain("Result TAP", listener.heard);

        // With no screen hotspot, a press at (100,100) reaches nobody and is only logged as
        // pressed on NO HOTSPOT.
        GestureDetector.Get().screenHotspot = null;
        listener.heard.Clear();
        Mouse(100, 100, true);
        Mouse(100, 100, false);
        // While input is blocked, even a press on the hotspot reaches no listener; after
        // UnblockInput the same press taps again.
        GestureDetector.BlockInput();
        Mouse(400, 300, true);
        Mouse(400, 300, false);
        Assert.Empty(listener.heard);
        GestureDetector.UnblockInput();
        Mouse(400, 300, true);
        Mouse(400, 300, false);
        Assert.Equal(new[] { "Result TAP" }, listener.heard);
        Assert.Contains("Pressed on NO HOTSPOT", log.text);
    }

    [Fact]
    public void DebugLogsTheFingersAndTheirDetectors()
    {
        Mouse(400, 300, true);
        // Debug logs, for finger -1, the hotspots under it, the detectors made for them and NULL
        // as the current gesture while the press goes on.
        GestureDetector.Get().Debug();
        Step();
        Assert.Contains("-1 @ Hotspot, Screen", log.text);
        Assert.Contains("-1 has TapDetector, HoldDetector, DragDetector, SwipeDetector", log.text);
        Assert.Contains("-1 currently NULL", log.text);
    }

    /// <summary>
    /// Makes one detector for a gesture type on fingers 100 px apart along x, runs Setup and
    /// OnTouchStart, and returns the detector, the result it fills and the metrics a test can move.
    /// </summary>
    static (ITouchDetector, GestureResult, List<FingerMetrics>) Detect(GestureType type, int fingers = 1)
    {
        var metrics = Enumerable.Range(0, fingers).Select(i => new FingerMetrics(i, new Vector2(100 * i, 0))).ToList();
        var detector = type.CreateDetector(new GestureSettings());
        var result = detector.Setup(metrics);
        detector.OnTouchStart();
        return (detector, result, metrics);
    }

    static void Change(ITouchDetector detector, int frames = 1)
    {
        // Each round steps one 0.05 s frame and then lets the detector read the change.
        for (int i = 0; i < frames; i++) { Step(1, 0.05f); detector.OnTouchChange(); }
    }

    [Fact]
    public void DetectorsKeepToTheirThresholds()
    {
        // A touch is active at once and finished when it ends.
        var (touch, touched, _) = Detect(GestureType.TOUCH);
        Assert.True(touched.IsActive());
        touch.OnTouchEnd();
        Assert.True(touched.IsFinished());

        var (tap, tapped, _) = Detect(GestureType.TAP);
        // Seven frames held, 0.35 s, cancel a tap.
        Change(tap, 7);
        Assert.True(tapped.IsCanceled());

        var (hold, held, holdFinger) = Detect(GestureType.HOLD);
        Change(hold, 5);
        // After five frames of holding, the finger moves 30 px, and the hold ends canceled.
        holdFinger[0].position = new Vector2(30, 0);
        Change(hold, 10);
        Assert.True(held.IsCanceled());

        var (drag, dragged, _) = Detect(GestureType.DRAG);
        // A drag that ends without any movement is canceled.
        drag.OnTouchEnd();
        Assert.True(dragged.IsCanceled());

        var (swipe, swiped, swipeFinger) = Detect(GestureType.SWIPE);
        // A 200 px move kept for eleven frames before the touch ends leaves the swipe canceled.
        swipeFinger[0].position = new Vector2(200, 0);
        Change(swipe, 11);
        swipe.OnTouchEnd();
        Assert.True(swiped.IsCanceled());

        var (shake, shaken, _) = Detect(GestureType.SHAKE);
        Change(shake);
        Assert.True(shaken.IsDetecting());
        // The shake keeps detecting until an acceleration of 3 on y arrives, after which it
        // finishes on end.
        Input.acceleration = new Vector3(0, 3, 0);
        Change(shake);
        shake.OnTouchEnd();
        Assert.True(shaken.IsFinished());

        var (pinch, pinched, pinchFingers) = Detect(GestureType.PINCH, 2);
        // Moving the second finger 15 px keeps the pinch detecting, and its Invariant holds.
        pinchFingers[1].position = new Vector2(115, 0);
        Change(pinch);
        Assert.True(pinched.IsDetecting() && pinch.Invariant());
    }
}
