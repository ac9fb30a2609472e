/*
 * Animates local scale through a curve in two directions: a pop from fwStart toward fwEnd and an
 * unpop from rvStart toward rvEnd. Each waits for a delay that grows with sibling index, so
 * siblings stagger. Pop can start automatically from Awake or OnEnable, and skipFirst suppresses
 * one of those automatic starts. Pop and Unpop both stop any running sequence first, so the latest
 * call wins. Disabling the component snaps the scale back to fwStart.
 */
using System.Collections;
using UnityEngine;

public class ScalePopper2 : MonoBehaviour {
    [Header("Forward Settings")]
    public bool enableForward = true;
    public AnimationCurve fwScaleCurve;
    public float fwDelay = 0;
    public float fwChildDelay = 0;
    public float fwStart;
    public float fwEnd;
    public Vector3 fwEffect = Vector3.one;
    public float fwDuration;

    public bool onAwake = false;
    public bool onEnable = false;
    public bool skipFirst = false;

    [Header("Reverse Settings")]
    public bool enableReverse = true;
    public AnimationCurve rvScaleCurve;
    public float rvDelay = 0;
    public float rvChildDelay = 0;
    public float rvStart;
    public float rvEnd;
    public Vector3 rvEffect = Vector3.one;
    public float rvDuration;

    [Header("State")]
    [ReadOnly]
    public float time = 0;


    void OnDisable() {
        transform.localScale = Vector3.one * fwStart;
    }

    void Awake() {
        // Awake clears this flag only when it would pop, so otherwise the first OnEnable pop is skipped.
        if (skipFirst && onAwake) {
            skipFirst = false;
            return;
        }
        if (onAwake)
            Pop();
    }

    void OnEnable() {
        // skipFirst is checked before onEnable, so the first enable uses it up even when onEnable
        // is false.
        if (skipFirst) {
            skipFirst = false;
            return;
        }
        if (onEnable)
            Pop();
    }

    public void Pop() {
        if (!enableForward) return;
        StopAllCoroutines();
        StartCoroutine(popSequence());
    }

    public void Unpop() {
        if (!enableReverse) return;
        StopAllCoroutines();
        StartCoroutine(unpopSequence());
    }

    IEnumerator popSequence() {
       var result = Vector3.one * fwStart;
        // Setting the starting scale before the delay keeps the object from showing its old scale
        // while it waits.
        transform.localScale = fwEnd * (Vector3.one - fwEffect) + result.times(fwEffect);
        // For example, fwDelay 0.1, fwChildDelay 0.05 and sibling index 3 give a 0.25 s wait.
        var delay = fwDelay + transform.GetSiblingIndex() * fwChildDelay;
        yield return new WaitForSeconds(delay);
        time = 0;
        // On the last frame time can pass fwDuration, so the curve is sampled once at a percent
        // slightly above 1.
        while (time <= fwDuration) {
            time += Time.deltaTime;
            var percent = time / fwDuration;
            result = Vector3.one * fwStart.lerp(fwEnd, fwScaleCurve.Evaluate(percent));
            transform.localScale = fwEnd * (Vector3.one - fwEffect) + result.times(fwEffect);
            yield return null;
        }
    }

    IEnumerator unpopSequence() {
        var delay = rvDelay + transform.GetSiblingIndex() * rvChildDelay;
        yield return new WaitForSeconds(delay);
        // time counts down, so percent still rises from 0 to 1; with rvDuration 0.5 and time 0.2,
        // percent is 0.6.
        time = rvDuration;
        while (time >= 0) {
            time -= Time.deltaTime;
            var percent = (rvDuration - time) / rvDuration;
            var result = Vector3.one * rvStart.lerp(rvEnd, rvScaleCurve.Evaluate(percent));
            // Unlike the forward pass, the fixed term uses rvStart, and no scale is set before the
            // delay.
            transform.localScale = rvStart * (Vector3.one - rvEffect) + result.times(rvEffect);
            yield return null;
        }
    }
}
