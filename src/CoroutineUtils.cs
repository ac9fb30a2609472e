/*
 * Coroutine waits: one ends early when a shared static flag is set, the other counts real time, so
 * it still ends when timeScale is zero.
 */
using UnityEngine;
using System.Collections;

public class CoroutineUtils
{
	public static string wtf;
	public static bool skip = false;
	public static IEnumerator WaitForSecondsSkippable(float seconds) {
		wtf = seconds + " ; " + skip;
		while (seconds > 0 && !skip) {
			yield return new WaitForEndOfFrame();
			
			seconds -= Time.deltaTime;
		}

		// Clears the flag so the next wait is not skipped immediately.
		skip = false;
	}

	public static IEnumerator WaitForRealTime(float seconds) {
		float pauseEndTime = Time.realtimeSinceStartup + seconds;
		while (Time.realtimeSinceStartup < pauseEndTime) {
			yield return null;
		}
	}
}
