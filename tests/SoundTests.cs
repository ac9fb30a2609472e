/*
 * Exercises the static SFXManager API against one manager per test, created in the constructor
 * with a half-second isPlayingThreshold. SFXListener records each callback it receives as a word,
 * so tests can compare the callback order directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SFXListener : ISFXListener
{
    public List<string> heard = new List<string>();
    public void OnSFXStart(AudioSource source) { heard.Add("start"); }
    public void OnSFXUpdate(AudioSource source, float time) { heard.Add("update"); }
    public void OnSFXEnd(AudioSource source) { heard.Add("end"); }
}

public class SoundTests : SceneTest
{
    /// <summary>
    /// 44100 samples at 44100 Hz make a one-second mono clip.
    /// </summary>
    AudioClip clip = AudioClip.Create("beep", 44100, 1, 44100, false);
    SFXManager manager;

    public SoundTests()
    {
        manager = new GameObject("SFX").AddComponent<SFXManager>();
        manager.isPlayingThreshold = 0.5f;
    }

    static AudioSource[] Playing() { return Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).ToArray(); }

    [Fact]
    public void PlayReachesAPooledSourceThatTellsTheListenerAndIsReused()
    {
        var listener = new SFXListener();
        SFXManager.Play(clip, Vector3.zero, 0.5f, 2f, 0f, listener);
        var source = Playing().Single();
        // The source takes the given volume and pitch and sits under an object named Dump.
        Assert.Equal((0.5f, 2f, "Dump"), (source.volume, source.pitch, source.transform.parent.name));
        Step(4);
        // The listener gets one start, then one update per stepped frame while the clip plays.
        Assert.Equal(new[] { "start", "update", "update", "update", "update" }, listener.heard);
        Step(2);
        Assert.Equal("end", listener.heard.Last());
        Assert.False(source.gameObject.activeSelf);

        SFXManager.PlayPitchy(clip);
        // PlayPitchy picks the same deactivated pooled source again. The single end checked below
        // shows that the earlier listener is no longer told about this source.
        Assert.Same(source, Playing().Single());
        Step(12);
        Assert.Single(listener.heard, "end");
    }

    [Fact]
    public void CheckPlayingBlocksARecentClipAndRandomPlaysFromTheList()
    {
        SFXManager.Play(clip, 1f, 0f, null, true);
        // With checking on, replaying the clip within the half-second threshold is refused. After
        // six steps the same call plays a second source.
        SFXManager.Play(clip, 1f, 0f, null, true);
        Assert.Single(Playing());
        Step(6);
        SFXManager.Play(clip, 1f, 0f, null, true);
        Assert.Equal(2, Playing().Length);

        var other = AudioClip.Create("boop", 44100, 1, 44100, false);
        // Empty lists play nothing.
        SFXManager.PlayRandom(new List<AudioClip>());
        SFXManager.PlayPitchyRandom(new List<AudioClip>());
        Assert.Equal(2, Playing().Length);
        SFXManager.PlayRandom(new List<AudioClip> { other });
        SFXManager.PlayPitchyRandom(new List<AudioClip> { other });
        var random = Playing().Where(s => s.clip == other).ToArray();
        Assert.Equal(2, random.Length);
        Assert.Contains(random, s => s.pitch != 1 && s.pitch >= 0.9f && s.pitch <= 1.1f);

        // Once the manager is destroyed, the static calls leave the number of playing sources
        // unchanged.
        Object.Destroy(manager.gameObject);
        Step();
        int playing = Playing().Length;
        SFXManager.PlayPitchy(clip);
        SFXManager.PlayRandom(new List<AudioClip> { other });
        Assert.Equal(playing, Playing().Length);
    }
}
