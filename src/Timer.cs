/*
 * A MonoBehaviour timer that, while active, advances time by scaled frame time multiplied by speed
 * and pushes each new value to its listeners; Reset sets time back to offset and notifies them
 * too.
 */
using UnityEngine;
using System.Collections.Generic;

public class Timer : MonoBehaviour
{
	#region public fields

	public float offset;

	public float time;

	[Buttons("Pause", "Pause", "Resume", "Resume", "Reset", "Reset")]
	public Nothing buttons;



	[Header("Settings")]

	public float speed = 1.0f;		// timer speed

	[Header("State")]
	public bool active = true;      // whether or not the timer is running

	#endregion

	#region private fields

	List<ITimerListener> listeners = new List<ITimerListener>();

	#endregion

	#region public methods

	public void AddListener(ITimerListener listener) {
		listeners.AddUnique(listener);
	}

	public void RemoveListener(ITimerListener listener) {
		listeners.Remove(listener);
	}

	/// <summary>
	/// Unity also calls Start on the first frame, so time is reset to offset again after the reset
	/// in Awake.
	/// </summary>
	public void Start() {
		Reset();
		active = true;
	}

	public void Stop() {
		active = false;
		Reset();
	}

	public void Pause() {
		active = false;
	}

	public void Resume() {
		active = true;
	}

	public void Reset() {
		time = offset;
		foreach (var listener in listeners)
			listener.OnTimerUpdate(time);
	}

	#endregion

	#region Unity

	void Awake() {
		Reset();
	}

	void Update () {
		if (!active)
			return;

		// A negative speed makes the time count down.
		time += Time.deltaTime * speed;

		foreach (var listener in listeners)
			listener.OnTimerUpdate(time);
	}

	#endregion
}
