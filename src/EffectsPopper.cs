/*
 * Runs a delayed two-stage effect, forward through Pop or in reverse through Unpop: it waits a
 * delay that grows with the object's sibling index, plays a start clip and invokes a start event,
 * waits the duration, then plays an end clip and invokes an end event. Both entry points stop any
 * running sequence first, so the latest call wins. Pop can also fire by itself on Awake or
 * OnEnable, and skipFirst swallows one such automatic trigger.
 */
using UnityEngine;
using UnityEngine.Events;

public class EffectsPopper : MonoBehaviour
{
    [Header("References")]
    public AudioSource audioSource;

    [Header("Forward Settings")]
    public float fwDelay;
    public float fwChildDelay;
    public AudioClip fwPlayStart;
    public AudioClip fwPlayEnd;
    public UnityEvent fwEventStart;
    public UnityEvent fwEventEnd;
    public float fwDuration;
    public bool onAwake;
    public bool onEnable;
    public bool skipFirst;

    [Header("Reverse Settings")]
    public float rvDelay;
    public float rvChildDelay;
    public AudioClip rvPlayStart;
    public AudioClip rvPlayEnd;
    public UnityEvent rvEventStart;
    public UnityEvent rvEventEnd;
    public float rvDuration;

    [Header("State")]
    [ReadOnly]
    public float time;

    void Awake()
    {
        if (onAwake)
        {
            // With both onAwake and onEnable set, Awake clears skipFirst and the OnEnable that
            // follows pops.
            if (skipFirst)
            {
                skipFirst = false;
            }
            else
            {
                Pop();
            }
        }
    }
    void OnEnable()
    {
        if (onEnable)
        {
            if (skipFirst)
            {
                skipFirst = false;
            }
            else
            {
                Pop();
            }
        }
    }

    public void Pop()
    {
        // A sequence cancelled halfway never plays its end clip or fires its end event.
        StopAllCoroutines();
        StartCoroutine(popSequence());
    }
    public void Unpop()
    {
        StopAllCoroutines();
        StartCoroutine(unpopSequence());
    }

    void Play(AudioClip clip)
    {
        if(clip == null)
        {
            return;
        }

        // Without an AudioSource, the clip goes to SFXManager instead.
        if (audioSource)
        {
            audioSource.clip = clip;
            audioSource.Play();
        }
        else
        {
            SFXManager.Play(clip, 1f, 0f, null, false);
        }
    }

    System.Collections.IEnumerator popSequence()
    {
        // With fwDelay 0.2 and fwChildDelay 0.1, the third sibling (index 2) waits 0.4 seconds, so
        // siblings start one after another.
        float delay = fwDelay + transform.GetSiblingIndex() * fwChildDelay;
        yield return new WaitForSeconds(delay);

        Play(fwPlayStart);
        fwEventStart.Invoke();

        yield return new WaitForSeconds(fwDuration);

        Play(fwPlayEnd);
        fwEventEnd.Invoke();
    }
    System.Collections.IEnumerator unpopSequence()
    {
        float delay = rvDelay + transform.GetSiblingIndex() * rvChildDelay;
        yield return new WaitForSeconds(delay);

        Play(rvPlayStart);
        rvEventStart.Invoke();

        yield return new WaitForSeconds(rvDuration);

        Play(rvPlayEnd);
        rvEventEnd.Invoke();
    }

}
