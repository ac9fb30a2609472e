/*
 * Animates local position in two directions, each after a delay that grows with the sibling index.
 * Pop moves from fwStart to fwEnd along fwCurve, and Unpop moves from rvStart to rvEnd along
 * rvCurve. Both stop any running sequence first, so only one plays at a time, and disabling resets
 * the object to fwStart. The Buttons entries call helpers that copy the current position into a
 * field, load a field into the transform, or mirror one direction's ends into the other.
 */
using UnityEngine;
using System.Collections;

public class MovementPopper2: MonoBehaviour
{
	[Header("Forward Settings")]
	public AnimationCurve fwCurve;
	public float fwDelay;
	public float fwChildDelay;
	public Vector3 fwStart;
	public Vector3 fwEnd;
	public float fwDuration;
	public bool onAwake;
	public bool onEnable;
	public bool skipFirst = false;
	[Buttons( new string[]{ "Copy to Start", "FWCopy2Start", "Copy to End", "FWCopy2End" } )]
	public Nothing fwButtonsCopy;
	[Buttons( new string[]{ "Load Start", "FWLoadStart", "Load End", "FWLoadEnd" } )]
	public Nothing fwButtonsLoad;
	[Buttons( new string[]{ "Mirror from Reverse", "MirrorFromReverse" } )]
	public Nothing fwButtonsMirror;
	
	[Header("Reverse Settings")]
	public AnimationCurve rvCurve;
	public float rvDelay;
	public float rvChildDelay;
	public Vector3 rvStart;
	public Vector3 rvEnd;
	public float rvDuration;
	[Buttons( new string[]{ "Copy to Start", "RVCopy2Start", "Copy to End", "RVCopy2End" } )]
	public Nothing rvButtonsCopy;
	[Buttons( new string[]{ "Load Start", "RVLoadStart", "Load End", "RVLoadEnd" } )]
	public Nothing rvButtonsLoad;
	[Buttons( new string[]{ "Mirror from Forward", "MirrorFromForward" } )]
	public Nothing rvButtonsMirror;

	[Header("State")]
	[ReadOnly]
	public float time;

	#region Buttons
	public void FWCopy2Start() {
		fwStart = transform.localPosition;
	}
	public void FWCopy2End() {
		fwEnd = transform.localPosition;
	}
	public void RVCopy2Start() {
		rvStart = transform.localPosition;
	}
	public void RVCopy2End() {
		rvEnd = transform.localPosition;
	}
	public void FWLoadStart() {
		transform.localPosition = fwStart;
	}
	public void FWLoadEnd() {
		transform.localPosition = fwEnd;
	}
	public void RVLoadStart() {
		transform.localPosition = rvStart;
	}
	public void RVLoadEnd() {
		transform.localPosition = rvEnd;
	}
	public void MirrorFromReverse() {
		fwEnd = rvStart;
		fwStart = rvEnd;
	}
	public void MirrorFromForward() {
		rvEnd = fwStart;
		rvStart = fwEnd;
	}
	#endregion

	void OnDisable() {
		transform.localPosition = fwStart;
	}
	/// <summary>
	/// Awake runs before OnEnable. When skipFirst and onAwake are both set, the skip is used up
	/// here, and OnEnable then pops normally if onEnable is set.
	/// </summary>
	void Awake() {
		if (skipFirst && onAwake) {
			skipFirst = false;
			return;
		}
		if (onAwake) {
			Pop();
		}
	}
	void OnEnable() {
		// Here skipFirst is used up even when onEnable is false.
		if (skipFirst) {
			skipFirst = false;
			return;
		}
		if (onEnable) {
			Pop();
		}
	}

	public void Pop() {
		StopAllCoroutines();
		StartCoroutine( popSequence() );
	}

	public void Unpop() {
		StopAllCoroutines();
		StartCoroutine( unpopSequence() );
	}

	IEnumerator popSequence() {
		this.transform.localPosition = fwStart;
		// Staggers siblings: with fwDelay 0.2 and fwChildDelay 0.05, sibling index 3 waits 0.35
		// seconds.
		float delay = fwDelay + transform.GetSiblingIndex() * fwChildDelay;
		yield return new WaitForSeconds( delay );
		time = 0f;
		// time can pass fwDuration on the last step, so the final curve sample is taken at a
		// percent slightly above 1.
		while (time <= fwDuration) {
			time += Time.deltaTime;
			float percent = time / fwDuration;
			this.transform.localPosition = fwStart.lerp( fwEnd, fwCurve.Evaluate( percent ) );
			yield return null;
		}
	}
	
	IEnumerator unpopSequence() {
		// Unlike Pop, the position is not reset before the delay, so the object stays where it is
		// until the reverse move starts.
		float delay = rvDelay + transform.GetSiblingIndex() * rvChildDelay;
		yield return new WaitForSeconds( delay );
		time = rvDuration;
		while (time >= 0) {
			time -= Time.deltaTime;
			// percent rises from 0 as time counts down from rvDuration.
			float percent = ( rvDuration - time ) / rvDuration;
			this.transform.localPosition = rvStart.lerp( rvEnd, rvCurve.Evaluate( percent ) );
			
			yield return null;
		}
	}
}
