using UnityEngine;

public static class VibrationManager {

	/// <summary>
	/// Android's vibrator service takes the length; elsewhere Handheld.Vibrate gives the device's
	/// own short vibration.
	/// </summary>
	public static void Vibrate(long milliseconds){
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaObject activity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject> ("currentActivity");
			activity.Call<AndroidJavaObject> ("getSystemService", "vibrator").Call ("vibrate", milliseconds);
		} else {
			Handheld.Vibrate ();
		}
	}
}
