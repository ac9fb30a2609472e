using UnityEngine;
using System;
using System.Collections.Generic;

public interface IMultiTouchDetector
{
    /*
     * Touches have all started. Returns current gesture type.
     */
    GestureResult OnTouchStart(List<Vector2> position);

    /*
     * Positions have updated.
     * @param position Touch Screen Positions
     */
    void OnTouchChange(List<Vector2> position);

    /*
     * Touches have ended.
     */
    void OnTouchEnd();
}


public interface ISFXListener
{
    void OnSFXStart(AudioSource source);
    void OnSFXUpdate(AudioSource source, float time);
    void OnSFXEnd(AudioSource source);
}


public interface ITimerListener
{
    void OnTimerUpdate(float time);
}


public interface ITouchDetector
{
    void SetSettings(GestureSettings settings);

    /*
     * On Touch detector setup.
     */
    GestureResult Setup(List<FingerMetrics> metrics);

    /*
     * Invariant. Should return true every time.
     */
    bool Invariant();

    void OnTouchStart();
    void OnTouchChange();
    void OnTouchEnd();
}


#region INPUT
public enum InputType
{
    /// <summary>
    /// Members take implicit values from zero in this order, and Unity stores enums by number, so
    /// reordering changes saved data.
    /// </summary>
    ENTER, SPACE, ESC, F1, PAUSE, SCROLL
}
#endregion


/// <summary>
/// Serializable lets Unity save these four integer fields with the component or asset that holds
/// them. Nothing here keeps min and max inside the limits.
/// </summary>
[Serializable] 
public struct MinMaxI
{
    public int min;
    public int max;
    public int minLimit;
    public int maxLimit;
}


public interface OctreeItem
{
    /**
     * Must simply return the transform.position of the item.
     * */
    Vector3 GetPosition();

    /**
     * Must return the item size.
     * */
    float GetSize();
}


/* Types of screen resolutions. */
public enum ScreenResolutionType
{
    /// <summary>
    /// Same as InputType: inserting or reordering members shifts the stored numbers.
    /// </summary>
    FullHD, HDReady, UltraHD3K, UltraHD4K, iPhone4, iPhone5, iPhone6, iPhone6Plus, iPad, iPadHR, iPadPro
}
