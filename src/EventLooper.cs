/*
 * Invokes onStart once per unit of time, scaled by speed, repeating while looping, and invokes
 * onEnd when a stopped run finishes its current unit. Stop does not cut a unit short; time keeps
 * advancing until it reaches the next whole number.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventLooper : MonoBehaviour
{
    [Header("Event")]
    public UnityEvent onStart;
    public UnityEvent onEnd;
    public bool onEnable;
    public bool loop;

    bool playing;
    float time;
    int playIndex;

    [Header("Settings")]
    public float speed = 1;

    void OnEnable()
    {
        if (onEnable)
        {
            Play(loop);
        }
    }

    public void Play(bool loop = true)
    {
        onStart.Invoke();

        time = playIndex;
        // Update only advances time while it is strictly above playIndex, so this nudge is what
        // starts the clock.
        time += 0.00001f;

        this.loop = loop;
        playing = true;
    }

    public void Stop()
    {
        playing = false;
    }

    void Update()
    {
        if (time > playIndex && time < playIndex + 1)
        {
            time += Time.deltaTime * speed;
        }

        if (time >= playIndex + 1)
        {
            if (!loop)
            {
                Stop();
            }

            if (playing)
            {
                onStart.Invoke();
                time += 0.00001f;
                // A time of 3.02 sets playIndex to 3, and the next unit runs from there.
                playIndex = time.floorInt();
            }
            else
            {
                playIndex++;
                // time now equals playIndex, so Update stops advancing until Play is called.
                time = playIndex;
                onEnd.Invoke();
            }
        }
    }
}
