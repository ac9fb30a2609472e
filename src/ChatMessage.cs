/*
 * After the first second of play, each enable shakes all shakers upward and plays the message
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatMessage : MonoBehaviour
{
	[Header("References")]
	public Text messageField;
	public Text costField; 

	public AudioClip messageSound;

    void OnEnable ()
    {
		if (Time.time > 1f)
		{
			Shaker.ShakeAll (Vector3.up, 0.5f);
			SFXManager.Play (messageSound);
		}
    }
}
