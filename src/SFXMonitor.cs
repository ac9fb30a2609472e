/*
 * Watches its AudioSource each frame and reports to an optional listener: once at the first
 * playing frame, on every playing frame with the playback time, and once when playback stops.
 * After stopping it returns itself to Pool.
 */
using UnityEngine;

public class SFXMonitor : MonoBehaviour {

    public ISFXListener listener;
    bool started;
    bool ended;
    AudioSource source;

	void OnEnable ()
    {
        // Resets the flags and the listener each time a pooled copy is reused.
        started = false;
        ended = false;
        listener = null;
	} 

    void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (!GetComponent<AudioSource>().isPlaying)
        {
            // The ended flag lets the stop notification and the Pool.put call run once per use,
            // even if the source stays stopped for more frames.
            if (ended) return;
            ended = true;

            if (listener != null)
                listener.OnSFXEnd(source);

            Pool.put(this);
        }
        else if (listener != null)
        {
            if (!started)
            {
                started = true;
                listener.OnSFXStart(source);
            }
            listener.OnSFXUpdate(source, source.time);
        }
    }
}
