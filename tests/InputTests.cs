/*
 * Feeds scroll and key input to an InputDetector and checks what reaches a hotspot's input
 * entries: the IInputListener callbacks recorded by InputListener and each entry's onStart and
 * onEnd events. A scroll arrives as a single end carrying its value, while a held key gives a
 * start, updates while held and an end.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class InputListener : MonoBehaviour, IInputListener
{
    public List<string> heard = new List<string>();
    public void OnInputStart(InteractionHotspot h, InputResult r) { heard.Add("Start " + r.type); }
    public void OnInputUpdate(InteractionHotspot h, InputResult r) { heard.Add("Update " + r.type); }
    /// <summary>
    /// End records the result's floatValue so the scroll amount can be checked.
    /// </summary>
    public void OnInputEnd(InteractionHotspot h, InputResult r) { heard.Add("End " + r.type + " " + r.floatValue); }
}

public class InputTests : SceneTest
{
    [Fact]
    public void ScrollAndKeysReachTheHotspotEntriesOfTheirType()
    {
        var listener = new GameObject("Listener").AddComponent<InputListener>();
        var events = new List<string>();
        var hotspot = Add<InteractionHotspot>();
        foreach (var type in new[] { InputType.SCROLL, InputType.SPACE })
        {
            var entry = new InputHotspotEvent { type = type, listener = listener.gameObject, onStart = new UnityEvent(), onEnd = new UnityEvent() };
            entry.onStart.AddListener(() => events.Add("onStart " + type));
            entry.onEnd.AddListener(() => events.Add("onEnd " + type));
            hotspot.input.Add(entry);
        }
        Activate(hotspot);
        new GameObject("InputDetector").AddComponent<InputDetector>();

        // A scroll of 0.5 arrives as one End with floatValue 0.5 and raises only onEnd, with no
        // start.
        Input.SetAxis("Mouse ScrollWheel", 0.5f);
        Step();
        Assert.Equal(new[] { "End SCROLL 0.5" }, listener.heard);
        Assert.Equal(new[] { "onEnd SCROLL" }, events);

        listener.heard.Clear();
        events.Clear();
        // Space held over two frames gives Start and then one Update; the frame after release
        // gives End with value 0.
        Input.SetKey(KeyCode.Space, true);
        Step(2);
        Input.SetKey(KeyCode.Space, false);
        Step();
        Assert.Equal(new[] { "Start SPACE", "Update SPACE", "End SPACE 0" }, listener.heard);
        Assert.Equal(new[] { "onStart SPACE", "onEnd SPACE" }, events);

        listener.heard.Clear();
        events.Clear();
        // Pressed and released before any frame runs, space still gives Start and End, but no
        // Update.
        Input.SetKey(KeyCode.Space, true);
        Input.SetKey(KeyCode.Space, false);
        Step(3);
        Assert.Equal(new[] { "Start SPACE", "End SPACE 0" }, listener.heard);
        Assert.Equal(new[] { "onStart SPACE", "onEnd SPACE" }, events);
    }
}
