/*
 * Offsets the local position from basePosition by the outputs of three per-axis ValueOscillators,
 * stepped each physics tick with time scaled by speed.
 */
using UnityEngine;

public class PositionOscillatorAdvanced : MonoBehaviour {

	[Header("Oscillators")]
	public ValueOscillator x;
	public ValueOscillator y;
	public ValueOscillator z;

	[Header("Base")]
	public Vector3 basePosition;

	[Buttons("Copy from current state", "CopyPosition")]
	public Nothing copy;
	
    public bool copyOnStart;

    [Header("General")]
	public float modifier = 1.0f;
	public float speed = 1.0f;
	public float amplitude = 1.0f;

	public void CopyPosition(){
		basePosition = transform.localPosition;
	}

	void OnDrawGizmos(){
		if (x == null) return;

		x.CheckEase ();
		y.CheckEase ();
		z.CheckEase ();
	}

	void Start () {
		x.Initialize ();
		y.Initialize ();
		z.Initialize ();

        // Runs after oscillator setup and overwrites any stored basePosition.
        if (copyOnStart)
        {
            CopyPosition();
        }
	}
	
	public void FixedUpdate () {
		var deltaTime = Time.fixedDeltaTime * speed;

		var vx = x.Update(deltaTime);
		var vy = y.Update(deltaTime);
		var vz = z.Update(deltaTime);

		// The offset on each axis is modifier × amplitude × output: modifier 1, amplitude 2 and vx
		// 0.5 move x by 1.0 from the base.
		transform.localPosition = basePosition + this.modifier * amplitude * new Vector3 (vx, vy, vz);
	}
}
