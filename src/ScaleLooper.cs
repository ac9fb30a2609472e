/*
 * Animates transform.localScale from scaleStart to scaleEnd along scaleCurve, using the same Play,
 * Stop and per-frame cycle state as the position and rotation loopers. Speed sets how fast time
 * accumulates: speed 2 makes time cover one unit in half a second, while speed 0 leaves time fixed
 * and the cycle never ends.
 */
using UnityEngine;

public class ScaleLooper : MonoBehaviour
{
    
    [Header("Scale")]
    public Vector3 scaleStart;
    public Vector3 scaleEnd;
    public AnimationCurve scaleCurve;

    [Buttons("Write Start", "WriteStart", "Write End", "WriteEnd")]
    public Nothing scaleSetBtns;
    [Buttons("Load Start", "LoadStart", "Load End", "LoadEnd")]
    public Nothing scaleGetBtns;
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
        scaleStart = transform.localScale;
    }
    public void WriteEnd()
    {
        scaleEnd = transform.localScale;
    }
    public void LoadStart()
    {
        transform.localScale = scaleStart;
    }
    public void LoadEnd()
    {
        transform.localScale = scaleEnd;
    }
    void OnEnable()
    {
        if (onEnable)
        {
            // Passes the inspector loop value, unlike a bare Play() call, whose default is true.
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
            
            // Every component uses the same curve value, so a value of 1.5 with a start of (1,1,1)
            // and an end of (2,2,2) gives (2.5,2.5,2.5).
            transform.localScale = scaleStart + (scaleEnd - scaleStart) * scaleCurve.Evaluate((time));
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

                
                transform.localScale = scaleStart + (scaleEnd - scaleStart) * scaleCurve.Evaluate((time));
            }

            else
            {
                time += 0.00001f;

                playIndex = PrimitiveExtenstion.floorInt(time);

                
            }
            
            
        }
  
    }
}
