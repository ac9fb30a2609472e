using UnityEngine;

/// <summary>
/// One channel of a MoveScript transition: percent passes through the ease curve, and the result
/// interpolates unclamped, so 0 gives from, 1 gives to, and a bouncy curve passes the end.
/// </summary>
[System.Serializable]
public class TransitionSettings
{
    public bool enabled = true;
    public AnimationCurve ease = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));

    public Vector3 Evaluate(Vector3 from, Vector3 to, float percent)
    {
        return Vector3.LerpUnclamped(from, to, ease.Evaluate(percent));
    }

    public Quaternion Evaluate(Quaternion from, Quaternion to, float percent)
    {
        return Quaternion.SlerpUnclamped(from, to, ease.Evaluate(percent));
    }

    // Each preset runs from (0,0) to (1,1). A key's tangents are its slopes: In starts flat, Out
    // ends flat, and a Strong curve is steeper than a Moderate one.
    public void SetInStrong() { SetEase(new Keyframe(0, 0, 0, 0), new Keyframe(1, 1, 3, 3)); }
    public void SetInModerate() { SetEase(new Keyframe(0, 0, 0, 0), new Keyframe(1, 1, 2, 2)); }
    public void SetOutStrong() { SetEase(new Keyframe(0, 0, 3, 3), new Keyframe(1, 1, 0, 0)); }
    public void SetOutModerate() { SetEase(new Keyframe(0, 0, 2, 2), new Keyframe(1, 1, 0, 0)); }
    public void SetInOutStrong() { SetEase(new Keyframe(0, 0, 0, 0), new Keyframe(0.5f, 0.5f, 3, 3), new Keyframe(1, 1, 0, 0)); }
    public void SetInOutModerate() { SetEase(new Keyframe(0, 0, 0, 0), new Keyframe(1, 1, 0, 0)); }

    // The bouncy presets pass the end and settle back on it.
    public void SetInBouncyStrong() { SetEase(new Keyframe(0, 0, 0, 0), new Keyframe(0.8f, 1.15f, 0, 0), new Keyframe(1, 1, 0, 0)); }
    public void SetOutBouncyStrong() { SetEase(new Keyframe(0, 0, 5, 5), new Keyframe(1, 1, 0, 0)); }
    public void SetInOutBouncyStrong() { SetEase(new Keyframe(0, 0, 0, 0), new Keyframe(0.5f, 0.5f, 3, 3), new Keyframe(0.85f, 1.15f, 0, 0), new Keyframe(1, 1, 0, 0)); }

    void SetEase(params Keyframe[] keys)
    {
        ease = new AnimationCurve(keys);
    }
}
