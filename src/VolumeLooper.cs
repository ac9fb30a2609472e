/*
 * Fades audioSource.volume between volumeStart and volumeEnd along volumeCurve, using the same
 * cycle state machine as the transform loopers. audioSource must be assigned before a cycle runs,
 * since Update writes to it on every active frame.
 */
using UnityEngine;

public class VolumeLooper : MonoBehaviour
{
    
    [Header("Position")]
    public float volumeStart;
    public float volumeEnd;
    public AnimationCurve volumeCurve;

    [Header("Reference")]
    public AudioSource audioSource;

    public bool onEnable = false;
    public bool loop = false;
    bool playing = false;

    //Private variables
    float time;
    int playIndex;

    //Settings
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
        // Calling Play mid-cycle restarts the current cycle from playIndex. After a finished
        // non-looping run, playIndex has advanced, so the next run samples the curve from the next
        // whole number up.
        time = playIndex;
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

            audioSource.volume = volumeStart + (volumeEnd - volumeStart) * volumeCurve.Evaluate((time ));

        }
        if (time >= playIndex + 1)
        {
            if (!loop)
            {
                Stop();
            }

            if (!playing)
            {
                playIndex += 1;
                time = playIndex;
                audioSource.volume = volumeStart + (volumeEnd - volumeStart) * volumeCurve.Evaluate((time));
            }

            else
            {
                time += 0.00001f;

                playIndex =PrimitiveExtenstion.floorInt( time);

                
            }
            
            
        }
  
    }
}
