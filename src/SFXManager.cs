/*
 * Plays one-shot sound effects through static methods that drive the single scene instance. Each
 * overload ends in a coroutine that can wait for a delay and can skip a clip that started within
 * isPlayingThreshold seconds. The coroutine then gets an object from Pool.get for the base
 * template, positions it, sets pitch, clip and volume, and plays it. A static dictionary records
 * the real time each clip last started, and the IsPlaying checks read it.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SFXManager : MonoBehaviour 
{
	public delegate void GetSFXListener(SFXMonitor listener);

	/// <summary>
	/// Set in Awake and cleared in OnDestroy. Most static play methods return silently while it is
	/// null, so calls made before Awake or after destruction are dropped.
	/// </summary>
	static SFXManager instance;

	GameObject sfxBaseObject;
    public float baseVolume = 0.8f;
    public float isPlayingThreshold;
	/// <summary>
	/// Static, so it outlives one manager until OnDestroy clears it. Each clip maps to the
	/// Time.realtimeSinceStartup of its latest start.
	/// </summary>
	static Dictionary<AudioClip, float> playing = new Dictionary<AudioClip, float>();


	void Awake()
	{
		// Overwrites any earlier reference, so the last manager to wake receives the static calls.
		instance = this;
        CustomAwake();
	}
	
	/// <summary>
	/// Falls back to searching the scene, then to creating a new GameObject. AddComponent runs
	/// Awake at once, so the template already exists when Get returns.
	/// </summary>
	public static SFXManager Get()
	{
		if (instance == null)
			instance = FindObjectOfType<SFXManager>();

		if (instance == null)
		{
			GameObject go = new GameObject();
			go.name = "SFXManager";
			instance = go.AddComponent<SFXManager>();
		}

		return instance;
	}

	void OnDestroy()
	{
		if (instance == this)
            instance = null;
        
        playing.Clear();
	}

	/// <summary>
	/// Builds the template under this manager. GetSoundObject and PlayDelayed fetch an AudioSource
	/// and an SFXMonitor from the object Pool.get returns for it.
	/// </summary>
	void CustomAwake()
	{
		this.sfxBaseObject = new GameObject("SFX Base");
		this.sfxBaseObject.transform.parent = transform;
		this.sfxBaseObject.transform.localPosition = Vector3.zero;
		this.sfxBaseObject.AddComponent<AudioSource>();
		this.sfxBaseObject.AddComponent<SFXMonitor>();
	}

	public static void PlayPitchyRandom(List<AudioClip> clips, float delay = 0f, bool checkPlaying = false)
	{
		PlayPitchyRandom(clips, Vector3.zero, delay, checkPlaying);
	}

	public static void PlayPitchyRandom(List<AudioClip> clips, Vector3 position, float delay = 0f, bool checkPlaying = false)
	{
		if (clips.Count == 0) return;
		// The whole list is tested only here, before any delay: if any clip started within the
		// threshold, none plays. checkPlaying is not passed on.
		if (checkPlaying && IsPlaying(clips)) return;

		PlayPitchy (clips.GetRandom (), position, delay);
	}

	public static void PlayPitchy(AudioClip clip, float delay = 0f, bool checkPlaying = false)
	{
		PlayPitchy (clip, Vector3.zero, delay, checkPlaying);
	}
	
	public static void PlayPitchy(AudioClip clip, Vector3 position, float delay = 0f, bool checkPlaying = false)
	{
		if (instance == null) return;
		instance.StartCoroutine(instance.PlayPitchyDelayed(clip, position, delay, checkPlaying));
	}

	IEnumerator PlayPitchyDelayed(AudioClip clip, Vector3 position, float delay = 0f, bool checkPlaying = false)
	{
		// The epsilon skips the wait for zero or negative delays, so the clip plays within the
		// calling frame. The checkPlaying test that follows runs after any wait.
		if (delay > 0.0000001f)
			yield return new WaitForSeconds(delay);

        if (checkPlaying && IsPlaying(clip))
            yield break;

		AudioSource source = GetSoundObject(position);
		source.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
		source.clip = clip;
		source.volume = baseVolume;
		source.Play();

		SetPlaying(clip);
	}

	public static void PlayRandom(List<AudioClip> clips, bool checkPlaying = false)
	{
		if (instance == null) return;
		// These overloads read instance.baseVolume and so need the instance up front. The overload
		// that takes an explicit volume defers that check to Play.
		PlayRandom(clips, Vector3.zero, instance.baseVolume, 1f, 0f, checkPlaying);
	}

	public static void PlayRandom(List<AudioClip> clips, float delay, bool checkPlaying = false)
	{
		if (instance == null) return;
		PlayRandom(clips, Vector3.zero, instance.baseVolume, 1f, delay, checkPlaying);
	}

	public static void PlayRandom(List<AudioClip> clips, float pitch, float delay, bool checkPlaying = false)
	{
		if (instance == null) return;
		PlayRandom(clips, Vector3.zero, instance.baseVolume, pitch, delay, checkPlaying);
	}

	public static void PlayRandom(List<AudioClip> clips, float volume, float pitch, float delay, bool checkPlaying = false)
	{
		PlayRandom(clips, Vector3.zero, volume, pitch, delay, checkPlaying);
	}

	public static void PlayRandom(List<AudioClip> clips, Vector3 position, float volume, float pitch, float delay, bool checkPlaying)
	{
		if (clips.Count == 0) return;

		Play (clips.GetRandom (), position, volume, pitch, delay, checkPlaying);
	}

	public static void Play(AudioClip clip, ISFXListener listener, bool checkPlaying = false)
	{
		Play(clip, Vector3.zero, 1f, 0f, listener, checkPlaying);
	}

	public static void Play(AudioClip clip, float pitch = 1f, float delay = 0f, ISFXListener listener = null, bool checkPlaying = false)
	{
		Play(clip, Vector3.zero, pitch, delay, listener, checkPlaying);
	}
	
	public static void Play(AudioClip clip, Vector3 position, float pitch = 1f, float delay = 0f, ISFXListener listener = null, bool checkPlaying = false)
	{
		if (instance == null) return;
		instance.StartCoroutine(instance.PlayDelayed(clip, position, instance.baseVolume, pitch, delay, listener, checkPlaying));
	}
	
	public static void Play(AudioClip clip, Vector3 position, float volume, float pitch, float delay, ISFXListener listener = null, bool checkPlaying = false)
	{
		if (instance == null) return;
		instance.StartCoroutine(instance.PlayDelayed(clip, position, volume, pitch, delay, listener, checkPlaying));
	}

	public static void Play(AudioClip clip, Vector3 position, float volume, float pitch, float delay, bool checkPlaying)
	{
		if (instance == null) return;
		instance.StartCoroutine(instance.PlayDelayed(clip, position, volume, pitch, delay, null, checkPlaying));
	}
	
	IEnumerator PlayDelayed(AudioClip clip, Vector3 position, float volume = 1f, float pitch = 1f, float delay = 0f, ISFXListener listener = null, bool checkPlaying = false)
	{
		if (delay > 0.0000001f)
			yield return new WaitForSeconds(delay);

        if (checkPlaying && IsPlaying(clip))
            yield break;

		AudioSource source = GetSoundObject(position);
		
		source.pitch = pitch;
		source.clip = clip;
		source.volume = volume;
		source.Play();

		// Set after the object is obtained, so any reset in SFXMonitor.OnEnable while fetching it
		// has already run. Passing null clears a listener left by an earlier use.
		source.GetComponent<SFXMonitor>().listener = listener;

		SetPlaying(clip);
	}
	
	static AudioSource GetSoundObject(Vector3 position)
	{
		GameObject soundObject = Pool.get(instance.sfxBaseObject);
        Dump.me(soundObject);
		soundObject.transform.position = position;
		return soundObject.GetComponent<AudioSource>();
	}

	static void SetPlaying(AudioClip clip)
	{
        if (playing == null) return;
		if (clip == null) return;

        if (!playing.ContainsKey(clip))
            playing.Add(clip, 0f);

		playing[clip] = Time.realtimeSinceStartup;
	}

	public static bool IsPlaying(List<AudioClip> clips)
	{
        
        foreach (AudioClip clip in clips)
            if (IsPlaying(clip)) return true;

		return false;
	}

	public static bool IsPlaying(AudioClip clip)
	{
		// Example with threshold 0.3 and a last start at 10.0: at 10.2, 10.0 > 9.9 gives true; at
		// 10.4, 10.0 > 10.1 gives false.
		if (playing.ContainsKey(clip))
			return playing[clip] > Time.realtimeSinceStartup - instance.isPlayingThreshold;
		else
			return false;
	}
}
