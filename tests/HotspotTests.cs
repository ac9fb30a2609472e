/*
 * Checks how EffectsManager.Get finds and replaces its single instance, and how an
 * InteractionHotspot binds listeners, sends results and reports its setup in the editor.
 */
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class HotspotTests : SceneTest
{
    [Fact]
    public void SingletonGetFindsTheInstanceAndANewerOneReplacesTheOlder()
    {
        // An EffectsManager that was never activated is not found by Get; listing it in an
        // activated SingletonManager makes it the instance.
        var dormant = Add<EffectsManager>();
        Assert.Null(EffectsManager.Get());
        var manager = Add<SingletonManager>();
        manager.singletons.Add(dormant);
        Activate(manager);
        Assert.Same(dormant, EffectsManager.Get());

        // A new manager becomes the instance at once; a later one replaces it, and one frame later
        // the older object is destroyed, which Unity's overloaded == reports as null.
        var first = new GameObject("First").AddComponent<EffectsManager>();
        Assert.Same(first, EffectsManager.Get());
        var second = new GameObject("Second").AddComponent<EffectsManager>();
        Step();
        Assert.True(first == null);
        Assert.Same(second, EffectsManager.Get());
    }

    [Fact]
    public void SetListenerRebindsOnlyTheListsWhoseInterfaceTheObjectHas()
    {
        var hotspot = new GameObject("Hotspot").AddComponent<InteractionHotspot>();
        hotspot.gestures.Add(new GestureHotspotEvent { type = GestureType.TAP, onFinished = new UnityEvent() });
        hotspot.input.Add(new InputHotspotEvent { type = InputType.SPACE, onStart = new UnityEvent(), onEnd = new UnityEvent() });
        var gestures = new GameObject("Gestures").AddComponent<GestureListener>();
        // SetListener only fills the entries whose listener interface the object has, so the
        // gesture listener and the input listener each bind their own list without overwriting the
        // other.
        hotspot.SetListener(gestures.gameObject);
        Assert.Same(gestures.gameObject, hotspot.gestures[0].listener);
        Assert.Null(hotspot.input[0].listener);
        var inputs = new GameObject("Inputs").AddComponent<InputListener>();
        hotspot.SetListener(inputs.gameObject);
        Assert.Same(gestures.gameObject, hotspot.gestures[0].listener);
        Assert.Same(inputs.gameObject, hotspot.input[0].listener);
        hotspot.SendGestureResult(new GestureResult(GestureType.TAP));
        Assert.Equal(new[] { "Result TAP" }, gestures.heard);

        // OnDrawGizmosSelected names each entry after its type and sets message by whether a 2D
        // collider or canvas element is present.
        hotspot.SendMessage("OnDrawGizmosSelected");
        Assert.Equal(("TAP", "SPACE", "MISSING 2D COLLIDER or CANVAS ELEMENTS!"), (hotspot.gestures[0].name, hotspot.input[0].name, hotspot.message));
        hotspot.gameObject.AddComponent<BoxCollider2D>();
        hotspot.SendMessage("OnDrawGizmosSelected");
        Assert.Equal("All seems fine and ready to be used", hotspot.message);
    }
}
