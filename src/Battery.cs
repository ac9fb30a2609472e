/*
 * Resizes the battery indicator from SystemInfo.batteryLevel on the first frame and then every 200
 * frames, and swaps the status sprite every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Battery : MonoBehaviour
{

	[Header("Settings")]
	public RectTransform indicator;
	public Image status;
	public Sprite chargingStatus;
	public Sprite fullStatus;
	public Sprite dischargingStatus;

	public float minHeight;
	public float maxHeight;

	/// <summary>
	/// Starting at 200 makes the modulo check pass on the first Update.
	/// </summary>
	int updates = 200;

	public void Update ()
	{
		if (updates % 200 == 0)
		{
			// Interpolates between the two heights by battery level, e.g. min 10, max 50, level
			// 0.5 gives 10 + 40 * 0.5 = 30.
			indicator.sizeDelta = indicator.sizeDelta.sety (minHeight + (maxHeight - minHeight) * SystemInfo.batteryLevel);
		}

		switch (SystemInfo.batteryStatus)
		{
			case BatteryStatus.Charging:
				status.sprite = chargingStatus;
				break;
            case BatteryStatus.Full:
                status.sprite = fullStatus;
                break;
            // Every other status, including NotCharging and Unknown, shows the discharging sprite.
            default:
                status.sprite = dischargingStatus;
                break;
		}

		updates++;
	}
}
