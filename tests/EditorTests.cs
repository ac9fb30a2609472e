using UnityEditor;
using UnityEngine;
using Xunit;

public class EditorTests : SceneTest
{
    [Fact]
    public void DrawersShowButtonsThatCallTheirMethodsAndMarkFields()
    {
        var looper = new GameObject("Looper").AddComponent<PositionLooper>();
        looper.transform.localPosition = new Vector3(1, 2, 3);
        GUI.clicked = "Write Start";
        Inspector.Draw(looper);
        Assert.Equal(new Vector3(1, 2, 3), looper.positionStart);

        var timers = new[] { new GameObject("A").AddComponent<Timer>(), new GameObject("B").AddComponent<Timer>() };
        GUI.clicked = "Pause";
        // Drawing an array draws one inspector for several targets, and the button acts on each of
        // them, so Pause clears active on both timers.
        Inspector.Draw(timers);
        Assert.All(timers, t => Assert.False(t.active));

        var mover = new GameObject("Mover").AddComponent<MoveScript>();
        EditorGUI.drawn.Clear();
        Inspector.Draw(Add<PositionOscillator>());
        // The "In" preset sets all three ease curves of the mover: at t 0.5 position reads 0.125,
        // scale 0.125 and rotation 0.25.
        GUI.clicked = "In";
        Inspector.Draw(mover);
        Assert.Equal(0.125f, mover.position.ease.Evaluate(0.5f), 3);
        Assert.Equal(0.5f, mover.scale.ease.Evaluate(0.5f) * 4, 3);
        Assert.Equal(0.25f, mover.rotation.ease.Evaluate(0.5f), 3);
        // duration is drawn after the [ReadOnly] startPosition, and enabled again.
        Assert.Equal("Seconds", EditorGUI.drawn[EditorGUI.drawn.IndexOf("duration") + 1]);
        Assert.Contains("startPosition [disabled]", EditorGUI.drawn);
        // A name with a slash presses a button inside a group; this bouncy preset overshoots to
        // 1.15 at t 0.8 for position and scale.
        GUI.clicked = "bouncyRecommended/In";
        Inspector.Draw(mover);
        Assert.Equal((1.15f, 1.15f), (mover.position.ease.Evaluate(0.8f), mover.scale.ease.Evaluate(0.8f)));
    }
}
