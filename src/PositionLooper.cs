/*
 * Drives transform.localPosition from positionStart toward positionEnd along movementCurve, with
 * one cycle per unit of accumulated time scaled by speed. Play nudges time just above playIndex,
 * and Update advances it while it stays strictly between playIndex and playIndex+1. When time
 * reaches the top, Update either rolls into the next cycle or, once stopped, parks at the cycle
 * end. Write and Load copy values between the current local position and the stored endpoints.
 */
using UnityEngine;

public class PositionLooper : MonoBehaviour
{
    
    [Header("Position")]
    public Vector3 positionStart;
    public Vector3 positionEnd;
    public AnimationCurve movementCurve;

    [Buttons("Write Start", "WriteStart", "Write End", "WriteEnd")]
    public Nothing positionSetBtns;
    [Buttons("Load Start", "LoadStart", "Load End", "LoadEnd")]
    public Nothing positionGetBtns;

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
        positionStart = transform.localPosition;
    }
    public void WriteEnd()
    {
        positionEnd = transform.localPosition;
    }
    public void LoadStart()
    {
        transform.localPosition = positionStart;
    }
    public void LoadEnd()
    {
        transform.localPosition = positionEnd;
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
        // The small offset puts time strictly above playIndex; at exactly playIndex, Update's
        // range check fails and nothing moves.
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
            // The curve is sampled at the running time, not time minus playIndex, so cycles after
            // the first read keys past 1 or fall back on the curve's wrap mode.
            transform.localPosition = positionStart + (positionEnd - positionStart) * movementCurve.Evaluate((time ));
            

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

                

                transform.localPosition = positionStart + (positionEnd - positionStart) * movementCurve.Evaluate((time ));
            }

            else
            {
                time += 0.00001f;

                playIndex = PrimitiveExtenstion.floorInt(time); 
               
            }

            
            
        }
  
    }
}
