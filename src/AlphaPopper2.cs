/*
 * Fades the alpha of one visual target in (Pop) and out (Unpop) after a delay, with an
 * AnimationCurve shaping each fade. Pop and Unpop each stop every running coroutine before
 * starting their own sequence, so a new fade replaces the one in progress. Both sequences write
 * the shared time field: it counts up during a pop and down during an unpop. Awake and OnEnable
 * can call Pop automatically, and skipFirst swallows the first of those calls.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AlphaPopper2 : MonoBehaviour {

    [Header("Reference")]
    public Image image;
    public CanvasGroup canvasGroup;
    public SpriteRenderer spriteRenderer;

    [Header("Forward Settings")]
    public AnimationCurve fwScaleCurve;
    public bool fwCurrentAsStart;
    public float fwDelay;
    public float fwStart;
    public float fwEnd;
    public float fwDuration;

    public bool onAwake;
    public bool onEnable;

    public bool skipFirst;
    public bool enableMyself;

    [Header("Reverse Settings")]
    public AnimationCurve rvScaleCurve;
    public float rvDelay;
    public bool rvCurrentAsStart;
    public float rvStart;
    public float rvEnd;
    public float rvDuration;
    public bool disableMyself;

    [Header("State")]
    [ReadOnly]
    public float time;

    // Use this for initialization
    void Awake()
    {
        // With onAwake set, Awake runs before OnEnable and clears the flag, so only the Awake pop is skipped.
        if (skipFirst && onAwake)
        {
            skipFirst = false;
            return;
        }

        if (onAwake)
        {
            Pop();
        }
    }
    
    void OnEnable()
    {
        if (skipFirst)
        {
            skipFirst = false;
            return;
        }

        if (onEnable)
        {
            Pop();
        }
    }

    public void Pop()
    {
        // Activation comes first because Unity cannot start a coroutine on an inactive GameObject.
        if (enableMyself)
        {
            gameObject.SetActive(true);
        }

        StopAllCoroutines();
        StartCoroutine(popSequence());
    }

    public void Unpop()
    {
        StopAllCoroutines();

        // Unity cannot start coroutines on inactive objects, so an inactive object only has its
        // fades stopped.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(unpopSequence());
        }
    }

    /// <summary>
    /// Only the first assigned reference is written, in the order image, canvasGroup,
    /// spriteRenderer; GetAlpha reads them in the same order.
    /// </summary>
    private void SetAlpha(float a)
    {
        if (image != null)
        {
            image.color = image.color.seta(a);
        }
        else if (canvasGroup != null)
        {
            canvasGroup.alpha = a;
        }
        else if(spriteRenderer != null)
        {
            spriteRenderer.color = spriteRenderer.color.seta(a);
        }
    }

    private float GetAlpha()
    {
        if (image != null)
        {
            return image.color.a;
        }
        else if (canvasGroup != null)
        {
            return canvasGroup.alpha;
        }
        else if (spriteRenderer != null)
        {
            return spriteRenderer.color.a;
        }

        return 0;
    }

    IEnumerator popSequence()
    {
        var start = fwCurrentAsStart ? GetAlpha() : fwStart;

        // Applied before the delay so the start alpha shows while waiting.
        SetAlpha(start);
        yield return new WaitForSeconds(fwDelay);

        time = 0;
        while (time <= fwDuration)
        {
            // The last frame can overshoot: fwDuration 0.5 with 0.2 s frames gives percents 0.4,
            // 0.8, 1.2.
            time += Time.deltaTime;
            var percent = time / fwDuration;

            SetAlpha( start.lerp(fwEnd, fwScaleCurve.Evaluate(percent)) );
            yield return null;
        }
    }

    IEnumerator unpopSequence()
    {
        var start = rvCurrentAsStart ? GetAlpha() : rvStart;

        yield return new WaitForSeconds(rvDelay);

        time = rvDuration;
        while (time >= 0)
        {
            time -= Time.deltaTime;
            // time counts down but percent rises: rvDuration 1 with 0.25 s frames gives 0.25, 0.5,
            // 0.75, 1, 1.25.
            var percent = (rvDuration - time) / rvDuration;

            SetAlpha(start.lerp(rvEnd, rvScaleCurve.Evaluate(percent)));
            yield return null;
        }

        // Skipped when a later Pop or Unpop stops this sequence.
        if (disableMyself)
        {
            gameObject.SetActive(false);
        }
    }
}
