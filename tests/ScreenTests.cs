/*
 * Runs single components through stepped frames and checks what they leave on screen or in audio.
 * Each test builds only the objects the component reads and sets the fake Input, SystemInfo or
 * WebCamTexture values it needs. It then reads the outcome back from Recorder call lists,
 * transforms, images or audio sources.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : SceneTest
{
    [Fact]
    public void FlowManagerPopsAndUnpopsItsScreensOncePerSecond()
    {
        var chat = new GameObject("Chat").AddComponent<Recorder>();
        var popup = new GameObject("Popup").AddComponent<Recorder>();
        var flow = Add<FlowManager>();
        flow.chatScreenObjects = new List<GameObject> { chat.gameObject };
        flow.popupScreenObjects = new List<GameObject> { popup.gameObject };
        Activate(flow);
        flow.ShowChat();
        // ShowChat has just popped the chat, so this immediate toggle is ignored and only one Pop
        // is recorded.
        flow.ToggleChat();
        Assert.Equal(new[] { "Pop" }, chat.calls);
        Step(11);
        flow.ToggleChat();
        Step(11);
        // Holding C and P for a single stepped frame opens the chat again and opens the popup.
        // This gives the third chat entry and the popup's Pop.
        Input.SetKey(KeyCode.C, true);
        Input.SetKey(KeyCode.P, true);
        Step();
        Input.SetKey(KeyCode.C, false);
        Input.SetKey(KeyCode.P, false);
        Step(11);
        flow.HidePopup();
        Assert.Equal(new[] { "Pop", "Unpop", "Pop" }, chat.calls);
        Assert.Equal(new[] { "Pop", "Unpop" }, popup.calls);
    }

    [Fact]
    public void AChatMessageAfterTheFirstSecondShakesAndSounds()
    {
        // The SFX manager must exist before the message is enabled, because the sound is played
        // through it.
        new GameObject("SFX").AddComponent<SFXManager>();
        var shaker = new GameObject("Camera").AddComponent<Shaker>();
        var message = Add<ChatMessage>();
        message.messageSound = AudioClip.Create("ping", 44100, 1, 44100, false);
        Activate(message);
        Assert.Equal(Vector3.zero, shaker.transform.localPosition);
        Assert.DoesNotContain(Object.FindObjectsOfType<AudioSource>(), s => s.isPlaying);
        // Enabling the message within the first second did nothing. After these steps, disabling
        // and re-enabling it triggers both the shake and the sound.
        Step(11);
        message.gameObject.SetActive(false);
        message.gameObject.SetActive(true);
        Assert.True(shaker.transform.localPosition.y > 0);
        Assert.Contains(Object.FindObjectsOfType<AudioSource>(), s => s.isPlaying && s.clip == message.messageSound);
    }

    [Fact]
    public void BulletMovesOntoTheSelectedObjectPopsAndReturns()
    {
        new GameObject("Camera", typeof(Camera)).transform.position = new Vector3(0, 0, -10);
        var bullets = Add<BulletManager>();
        bullets.eventSystem = new GameObject("EventSystem").AddComponent<EventSystem>();
        bullets.bullet = new GameObject("Bullet").AddComponent<Recorder>().transform;
        bullets.bullet.SetParent(bullets.transform);
        Activate(bullets);
        // With nothing selected in the event system, a hit leaves the bullet under the manager
        // whatever the mouse position.
        Input.mousePosition = new Vector3(460, 300);
        bullets.OnButtonHit();
        Assert.Equal(bullets.transform, bullets.bullet.parent);

        var button = new GameObject("Button").transform;
        bullets.eventSystem.SetSelectedGameObject(button.gameObject);
        bullets.OnButtonHit();
        Assert.Equal(button, bullets.bullet.parent);
        Assert.Equal(new Vector3(1, 0, 0), bullets.bullet.position);
        Assert.Equal(new[] { "Pop" }, bullets.bullet.GetComponent<Recorder>().calls);
        // The bullet stays on the button through nine steps and is back under the manager by
        // eleven.
        Step(9);
        Assert.Equal(button, bullets.bullet.parent);
        Step(2);
        Assert.Equal(bullets.transform, bullets.bullet.parent);
    }

    [Fact]
    public void BatteryFollowsTheLevelAndStatus()
    {
        var battery = new GameObject("Battery").AddComponent<Battery>();
        battery.indicator = new GameObject("Indicator", typeof(RectTransform)).GetComponent<RectTransform>();
        battery.status = new GameObject("Status", typeof(Image)).GetComponent<Image>();
        battery.chargingStatus = new Sprite();
        battery.fullStatus = new Sprite();
        battery.dischargingStatus = new Sprite();
        battery.minHeight = 10;
        battery.maxHeight = 50;
        SystemInfo.batteryLevel = 0.5f;
        SystemInfo.batteryStatus = BatteryStatus.Charging;
        Step();
        // 30 is minHeight plus the level times the range: 10 + 0.5 × (50 − 10).
        Assert.Equal(30f, battery.indicator.sizeDelta.y);
        Assert.Same(battery.chargingStatus, battery.status.sprite);
        SystemInfo.batteryStatus = BatteryStatus.Full;
        Step();
        Assert.Same(battery.fullStatus, battery.status.sprite);
        SystemInfo.batteryStatus = BatteryStatus.Discharging;
        SystemInfo.batteryLevel = 1;
        // At level 1 the same formula gives 50, but the test waits 199 steps before expecting that
        // height and the discharging sprite.
        Step(199);
        Assert.Same(battery.dischargingStatus, battery.status.sprite);
        Assert.Equal(50f, battery.indicator.sizeDelta.y);
    }

    [Fact]
    public void DeviceCameraShowsTheFeedAtHeightPlusPaddingTurnedByItsRotation()
    {
        WebCamTexture.deviceRotation = 90;
        var device = new GameObject("Camera").AddComponent<DeviceCamera>();
        device.rawImage = new GameObject("Feed", typeof(RawImage)).GetComponent<RawImage>();
        device.webcamTransform = (RectTransform)device.rawImage.transform;
        device.height = 200;
        device.padding = 70;
        Step(2);
        var feed = Assert.IsType<WebCamTexture>(device.rawImage.texture);
        // 270 is height plus padding (200 + 70), and 480 keeps a 16:9 ratio to it. A device
        // rotation of 90 gives a z turn of 270, that is −90.
        Assert.Equal(new Vector2(480, 270), device.webcamTransform.sizeDelta);
        Assert.Equal(270f, device.webcamTransform.localEulerAngles.z, 2);
        // Destroying the component's object must stop the webcam feed by the next frame.
        Object.Destroy(device.gameObject);
        Step();
        Assert.False(feed.isPlaying);
    }
}
