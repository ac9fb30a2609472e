/*
 * Tests the EffectsManager calls that shake every Shaker, the confetti explosion with its pooled
 * pieces, and the delayed vibration, each on its own manager built in the constructor. Shakes are
 * checked right after the call and again ten frames later, when every shaker must be back where it
 * started. ConfettiExtensions lists only the active child pieces, which is how the pool is seen
 * from the outside.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectsTests : SceneTest
{
    EffectsManager effects;

    /// <summary>
    /// xUnit makes a new instance for each test, so every test gets its own manager.
    /// </summary>
    public EffectsTests()
    {
        effects = new GameObject("Effects").AddComponent<EffectsManager>();
    }

    [Fact]
    public void ShakeAllUpMovesAShakerUpAndBackToRest()
    {
        var shaker = new GameObject("Camera").AddComponent<Shaker>();
        shaker.transform.localPosition = new Vector3(1, 1, 0);
        // ShakeAllUp moves along y only: x stays 1 while y rises past 1.1, and ten frames later
        // the position is exact again.
        effects.ShakeAllUp();
        Assert.True(shaker.transform.localPosition.y > 1.1f);
        Assert.Equal(1f, shaker.transform.localPosition.x);
        Step(10);
        Assert.Equal(new Vector3(1, 1, 0), shaker.transform.localPosition);
    }

    [Fact]
    public void ShakeAllRandomMovesEachShakerThenLetsItRest()
    {
        var shakers = new[] { new GameObject("A").AddComponent<Shaker>(), new GameObject("B").AddComponent<Shaker>() };
        effects.ShakeAllRandom();
        // Both shakers start at the origin, so a magnitude above 0.05 shows each one was moved.
        Assert.All(shakers, s => Assert.True(s.transform.localPosition.magnitude > 0.05f));
        Step(10);
        Assert.All(shakers, s => Assert.Equal(Vector3.zero, s.transform.localPosition));
    }

    [Fact]
    public void ExplodeSpawnsColouredPiecesThatFlyFallAndReturnToThePool()
    {
        var template = Add<ConfettiPiece>(typeof(Image));
        var explosion = Add<ConfettiExplosion>();
        explosion.original = template;
        explosion.pieces = 4;
        // Equal minimum and maximum values take the randomness out of distance, size and duration,
        // so every piece flies 10 and drops 20 over one second.
        explosion.minShootDistance = explosion.maxShootDistance = 10;
        explosion.minDropDistance = explosion.maxDropDistance = 20;
        explosion.minSize = explosion.maxSize = explosion.minDuration = explosion.maxDuration = 1;
        var red = new Color(1, 0, 0);
        explosion.colorRange.SetKeys(new[] { new GradientColorKey(red, 0), new GradientColorKey(red, 1) }, new[] { new GradientAlphaKey(1, 0) });
        Activate(explosion);

        var pieces = explosion.GetComponentsInChildren();
        Assert.Equal(4, pieces.Length);
        Assert.All(pieces, p => Assert.Equal(red, p.GetComponent<Image>().color));
        // Halfway through, each piece sits 7.5 from (0,-5,0) and at the end 10 from (0,-20,0); the
        // distance is the same for every piece whatever direction it flew, and finished pieces are
        // deactivated.
        Step(5);
        Assert.All(pieces, p => Assert.Equal(7.5f, (p.transform.localPosition - new Vector3(0, -5, 0)).magnitude, 2));
        Step(6);
        Assert.All(pieces, p => Assert.False(p.gameObject.activeSelf));
        Assert.All(pieces, p => Assert.Equal(10f, (p.transform.localPosition - new Vector3(0, -20, 0)).magnitude, 3));

        // A second Explode reuses the four deactivated pieces: the same objects come back and no
        // new children are made.
        explosion.Explode();
        Assert.Equal(pieces, explosion.GetComponentsInChildren());
        Assert.Equal(4, explosion.transform.childCount);
    }

    [Fact]
    public void VibrateStrongVibratesATenthOfASecondLaterForItsLengthOnAndroidOnly()
    {
        // The vibration comes 0.1 s after the call, so one 0.05 s frame leaves the list empty and
        // the second records 100; on a non-Android platform the entry added is null.
        Application.platform = RuntimePlatform.Android;
        effects.VibrateStrong();
        Step(1, 0.05f);
        Assert.Empty(Handheld.vibrations);
        Step(1, 0.05f);
        Assert.Equal(new long?[] { 100 }, Handheld.vibrations);
        Application.platform = RuntimePlatform.LinuxPlayer;
        effects.VibrateStrong();
        Step(2, 0.05f);
        Assert.Equal(new long?[] { 100, null }, Handheld.vibrations);
    }
}

static class ConfettiExtensions
{
    /// <summary>
    /// Only active children count, so pieces that went back to the pool drop out of the list.
    /// </summary>
    public static ConfettiPiece[] GetComponentsInChildren(this ConfettiExplosion explosion)
    {
        return Enumerable.Range(0, explosion.transform.childCount).Select(i => explosion.transform.GetChild(i).GetComponent<ConfettiPiece>()).Where(p => p.gameObject.activeSelf).ToArray();
    }
}
