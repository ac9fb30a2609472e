/*
 * Shows the device camera's live feed on a RawImage, then, once the first frame arrives, rotates
 * the image to undo the camera's video rotation and scales it so its height equals height plus
 * padding while keeping the feed's aspect ratio.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DeviceCamera : MonoBehaviour
{
    private WebCamTexture webcam;

    public RawImage rawImage;
    public RectTransform webcamTransform;
    public int padding;
    public int height;

    private IEnumerator Start()
    {
        int d = 4;
        // Requests 480x270; the device may deliver another size, which is why the real width and
        // height are read later.
        webcam = new WebCamTexture(1920 / d, 1080 / d);
        rawImage.texture = webcam;
        webcam.filterMode = FilterMode.Trilinear;
        webcam.Play();
        rawImage.color = Color.white;
        // The size and rotation are placeholders until the camera delivers its first frame.
        while (!webcam.didUpdateThisFrame)
            yield return null;

        webcamTransform.localEulerAngles = Vector3.forward * -1 * webcam.videoRotationAngle;

        webcamTransform.sizeDelta = new Vector2(webcam.width, webcam.height);
        // A 640x480 feed with height 500 and padding 20 scales by 520/480, giving 693x520.
        webcamTransform.sizeDelta *= (height + padding) / webcamTransform.sizeDelta.y;
    }

    private void OnDestroy()
    {
        if (webcam != null)
            webcam.Stop();
    }
}
