/*
 * Every LateUpdate, and in edit mode too, places this transform at toFollow's position plus
 * offset, where offset is turned into world space by the parent's TransformVector. An axis whose
 * flag is false keeps its current value, and rotation is copied only when followRotation is set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Follow: MonoBehaviour
{
	public Transform toFollow;
	public Vector3 offset;
	public bool followX = true;
	public bool followY = true;
	public bool followZ = true;
	public bool followRotation = true;
	void OnEnable() {
		LateUpdate();
	}

	void OnDisable() {
		LateUpdate();
	}

	void LateUpdate() {
		if (toFollow == null) { return; }
		Vector3 pos = toFollow.position + transform.parent.TransformVector( offset );
		if (!followX) {
			pos.x = transform.position.x;
		}
		if (!followY) {
			pos.y = transform.position.y;
		}
		if (!followZ) {
			pos.z = transform.position.z;
		}
		transform.position = pos;
		if (followRotation) {
			transform.rotation = toFollow.rotation;
		}
	}
}
