/*
 * Applies the same cycle logic as the position looper to transform.localEulerAngles, between
 * rotationStart and rotationEnd. Stop only clears playing, so the advancing branch keeps running
 * until time reaches playIndex+1. Then the stopped branch bumps playIndex, snaps time to it and
 * applies the curve there, leaving Update idle until Play is called again.
 */
using UnityEngine;

public class RotationLooper : MonoBehaviour
{
    
    [Header("Rotation")]
    public Vector3 rotationStart;
    public Vector3 rotationEnd;
    public AnimationCurve rotationCurve;

    [Buttons("Write Start", "WriteStart", "Write End", "WriteEnd")]
    public Nothing rotationSetBtns;
    [Buttons("Load Start", "LoadStart", "Load End", "LoadEnd")]
    public Nothing rotationGetBtns;
    public bool onEnable = false;
    public bool loop = false;
    bool playing = false;

    //Private variables
    float time;
    int playIndex;

    //Settings
    [Header("Settings")]
    public float speed = 1;

    public void WriteStart()
    {
        rotationStart = transform.localEulerAngles;
    }
    public void WriteEnd()
    {
        rotationEnd = transform.localEulerAngles;
    }
    public void LoadStart()
    {
        transform.localEulerAngles = rotationStart;
    }
    public void LoadEnd()
    {
        transform.localEulerAngles = rotationEnd;
    }
    void OnEnable()
    {
        if (onEnable)
        {
            Play(loop);
        }
    }
    public void Play(bool loop = true)
    {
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
            // Euler components are interpolated one by one, so a start of 350 and an end of 10 on
            // one axis give a midpoint of 350 + (-340)*0.5 = 180, turning the long way round.
            transform.localEulerAngles= rotationStart + (rotationEnd - rotationStart) * rotationCurve.Evaluate((time ));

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

               
                transform.localEulerAngles= rotationStart + (rotationEnd - rotationStart) * rotationCurve.Evaluate((time));
            }

            else
            {
                time += 0.00001f;

                // With loop on and still playing, the epsilon nudge and the recomputed playIndex
                // let the next frame pass the range check and continue into the following cycle.
                playIndex = PrimitiveExtenstion.floorInt(time);

                
            }
            
            
        }
  
    }
}
