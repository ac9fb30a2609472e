/*
 * Builds a flow manager whose popup screen is a Recorder, and a Popup with every field it writes.
 * It then checks that AskAdvice fills in and shows the popup, and that either button hides it
 * again. The Recorder's calls list holds each Pop and Unpop the screen received, in order.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class PopupTests : SceneTest
{
    [Fact]
    public void AskAdviceOpensThePopupAndItsButtonsCloseIt()
    {
        var screen = new GameObject("Popup Screen").AddComponent<Recorder>();
        var flow = Add<FlowManager>();
        flow.popupScreenObjects = new List<GameObject> { screen.gameObject };
        Activate(flow);
        var popup = Add<Popup>();
        // Each label gets its own GameObject carrying a Text, so the title, message and button
        // labels can be read back separately.
        Text Label(string name) { return new GameObject(name, typeof(Text)).GetComponent<Text>(); }
        popup.titleField = Label("Title");
        popup.messageField = Label("Message");
        popup.mainButtonLabel = Label("Main");
        popup.extraButtonLabel = Label("Extra");
        popup.mainButtonImage = new GameObject("Main Button", typeof(Image)).GetComponent<Image>();
        popup.extraButtonImage = new GameObject("Extra Button", typeof(Image)).GetComponent<Image>();
        // The extra button object is the same one that carries its image, so the activeSelf check
        // below also covers that image.
        popup.extraButton = popup.extraButtonImage.gameObject;
        popup.inputField = new GameObject("Input").AddComponent<InputField>();
        Activate(popup);

        flow.AskAdvice();
        Assert.Equal("Vraag advies", popup.titleField.text);
        Assert.StartsWith("Als je er niet uit komt", popup.messageField.text);
        Assert.Equal("Verzenden", popup.mainButtonLabel.text);
        Assert.Equal("Annuleer", popup.extraButtonLabel.text);
        Assert.True(popup.extraButton.activeSelf && popup.inputField.gameObject.activeSelf);
        Assert.Equal(popup.positiveColor, popup.mainButtonImage.color);
        Assert.Equal(popup.negativeColor, popup.extraButtonImage.color);
        Assert.Equal(new[] { "Pop" }, screen.calls);
        // mainCallback is private, so reflection reads it to show that the main button is wired to
        // a method named SendAdvice.
        var callback = (UnityAction)typeof(Popup).GetField("mainCallback", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(popup);
        Assert.Equal("SendAdvice", callback.Method.Name);

        Step(11);
        popup.OnMainButton();
        Step(11);
        flow.AskAdvice();
        Step(11);
        popup.OnExtraButton();
        Assert.Equal(new[] { "Pop", "Unpop", "Pop", "Unpop" }, screen.calls);
    }
}
