// The start: does the host's part for a scene as the game would hold it (a main camera, an event
// system, the on-screen Log and a GestureDetector with a screen hotspot for TAP and DRAG), feeds
// one tap and one drag through the engine stand-in's Input, and prints the Log's text.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

static class Program
{
    static void Main()
    {
        new GameObject("Main Camera", typeof(Camera));
        new GameObject("EventSystem", typeof(EventSystem));

        var logObject = new GameObject("Log");
        logObject.SetActive(false);
        var log = logObject.AddComponent<Log>();
        log.debugField = new GameObject("Log Text", typeof(Text)).GetComponent<Text>();
        log.tagPanel = new GameObject("Tag Panel", typeof(RectTransform)).GetComponent<RectTransform>();
        var tag = new GameObject("Log Tag", typeof(CanvasGroup));
        tag.SetActive(false);
        log.originalTag = tag.AddComponent<LogTag>();
        log.originalTag.group = tag.GetComponent<CanvasGroup>();
        log.originalTag.tagField = new GameObject("Tag Text", typeof(Text)).GetComponent<Text>();
        log.originalTag.tagField.transform.SetParent(tag.transform, false);
        logObject.SetActive(true);

        var detectorObject = new GameObject("GestureDetector");
        detectorObject.SetActive(false);
        var detector = detectorObject.AddComponent<GestureDetector>();
        var screenObject = new GameObject("Screen");
        screenObject.SetActive(false);
        detector.screenHotspot = screenObject.AddComponent<InteractionHotspot>();
        detector.screenHotspot.gestures.Add(new GestureHotspotEvent { type = GestureType.TAP, onFinished = new UnityEvent() });
        detector.screenHotspot.gestures.Add(new GestureHotspotEvent { type = GestureType.DRAG, onFinished = new UnityEvent() });
        screenObject.SetActive(true);
        detectorObject.SetActive(true);
        PlayerLoop.Step(0.02f);

        Mouse(new Vector3(400, 300), true);
        Mouse(new Vector3(400, 300), false);

        Mouse(new Vector3(200, 300), true);
        Mouse(new Vector3(260, 300), true);
        Mouse(new Vector3(320, 300), true);
        Mouse(new Vector3(320, 300), false);
        PlayerLoop.Step(0.02f);

        Console.WriteLine();
        Console.WriteLine("Log:");
        Console.Write(log.debugField.text);
    }

    static void Mouse(Vector3 position, bool pressed)
    {
        Input.mousePosition = position;
        Input.SetKey(KeyCode.Mouse0, pressed);
        PlayerLoop.Step(0.02f);
    }
}
