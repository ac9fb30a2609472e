/*
 * Offers parameterless methods that run a full-strength Shaker shake in a fixed or random
 * direction, or a vibration of 25, 50, 75 or 100 milliseconds. Each vibration runs as a coroutine
 * on this object and calls VibrationManager after a 0.1-second wait.
 */
using UnityEngine;

public class EffectsManager : SingletonBehaviour<EffectsManager>
{

    public void ShakeAllUp()
    {
        Shaker.ShakeAll(Vector3.up, 1f);
    }

    public void ShakeAllDown()
    {
        Shaker.ShakeAll(Vector3.down, 1f);
    }

    public void ShakeAllLeft()
    {
        Shaker.ShakeAll(Vector3.left, 1f);
    }

    public void ShakeAllRight()
    {
        Shaker.ShakeAll(Vector3.right, 1f);
    }

    public void ShakeAllRandom()
    {
        Shaker.ShakeAllRandom(1f);
    }

    public void VibrateTiny()
    {
        StartCoroutine(DelayedVibrate(0.1f, 25));
    }

    public void VibrateSmall()
    {
        StartCoroutine(DelayedVibrate(0.1f, 50));
    }

    public void VibrateMedium()
    {
        StartCoroutine(DelayedVibrate(0.1f, 75));
    }

    public void VibrateStrong()
    {
        StartCoroutine(DelayedVibrate(0.1f, 100));
    }

    /// <summary>
    /// The vibration is lost if this GameObject is deactivated or destroyed during the wait,
    /// because Unity stops its coroutines.
    /// </summary>
    System.Collections.IEnumerator DelayedVibrate(float delay, long milliseconds)
    {
        yield return new WaitForSeconds(delay);
        VibrationManager.Vibrate(milliseconds);
    }

    protected override void OnInitialize()
    {
    }

    protected override void OnEnabling()
    {
    }

    protected override void OnDestroying()
    {
    }
}
