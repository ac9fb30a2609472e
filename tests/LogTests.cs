/*
 * Builds a Log wired to a tag template, a tag panel and a text field, then checks how messages are
 * coloured, how tag buttons hide switched-off tags and remember them, and how LogButton shows its
 * panel. Log.m, e, w and g queue messages that show in the text after a frame, and maxLines caps
 * how many lines are kept.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LogTests : SceneTest
{
    /// <summary>
    /// The tag template starts inactive with its text on a child object; the log makes one button
    /// per tag in tagPanel from it.
    /// </summary>
    static Log MakeLog(int maxLines = 60)
    {
        var tag = new GameObject("Tag", typeof(CanvasGroup));
        tag.SetActive(false);
        var logTag = tag.AddComponent<LogTag>();
        logTag.group = tag.GetComponent<CanvasGroup>();
        logTag.tagField = new GameObject("Tag Text", typeof(Text)).GetComponent<Text>();
        logTag.tagField.transform.SetParent(tag.transform);
        var log = Add<Log>();
        log.originalTag = logTag;
        log.tagPanel = new GameObject("Tags", typeof(RectTransform)).GetComponent<RectTransform>();
        log.debugField = new GameObject("Text", typeof(Text)).GetComponent<Text>();
        log.maxLines = maxLines;
        return Activate(log);
    }

    [Fact]
    public void MessagesShowColouredByTypeWithOneTagButtonPerTag()
    {
        var log = MakeLog();
        Log.m("Game", "started");
        Log.e("Net", "lost");
        Log.w("Game", "slow");
        Log.g("Net", "back");
        Step();
        // m, e, w and g give white, red, orange and #60ff00 lines, each prefixed by its bracketed
        // tag, and the two tags give two buttons.
        Assert.Equal("<color=white>[Game] started</color>\n<color=red>[Net] lost</color>\n<color=orange>[Game] slow</color>\n<color=#60ff00>[Net] back</color>\n", log.debugField.text);
        Assert.Equal(2, log.tagPanel.childCount);
        var netTag = log.tagPanel.GetChild(1).GetComponent<LogTag>();
        Assert.Equal(("Log Tag \"Net\"", "Net"), (netTag.name, netTag.tagField.text));
    }

    [Fact]
    public void ASwitchedOffTagIsHiddenSilencedAndStaysOff()
    {
        var log = MakeLog(2);
        Log.m("Game", "one");
        Log.m("Net", "two");
        Step();
        // Clicking the second tag button switches Net off and removes its line from the text.
        log.tagPanel.GetChild(1).GetComponent<LogTag>().OnClick();
        Assert.Equal("<color=white>[Game] one</color>\n", log.debugField.text);
        var console = new StringWriter();
        // With console output captured, a message under a switched-off tag is not written while
        // the others are.
        Console.SetOut(console);
        Log.m("Net", "three");
        Log.m("Game", "four");
        Log.m("Game", "five");
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.DoesNotContain("three", console.ToString());
        Assert.Contains("[Game] four", console.ToString());
        Step();
        // With maxLines 2 only the last two lines, four and five, are kept.
        Assert.Equal("<color=white>[Game] four</color>\n<color=white>[Game] five</color>\n", log.debugField.text);

        // After PlayerLoop.Reset a new Log still drops Net and shows its button at alpha 0.55, so
        // the switch-off outlasts the run.
        PlayerLoop.Reset();
        log = MakeLog();
        Log.m("Net", "next run");
        Step();
        Assert.Equal("", log.debugField.text);
        Assert.Equal(0.55f, log.tagPanel.GetChild(0).GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void LogButtonTogglesThePanelAfterAHoldAndOnBackquote()
    {
        var button = new GameObject("Button").AddComponent<LogButton>();
        button.logContainer = new GameObject("Panel");
        // The panel is shown after 30 held frames and hidden on the next; after release, a
        // backquote press and release shows it again within 40 frames.
        button.ButtonDown();
        Step(30);
        Assert.True(button.logContainer.activeSelf);
        Step(1);
        Assert.False(button.logContainer.activeSelf);
        button.ButtonUp();
        Input.SetKey(KeyCode.BackQuote, true);
        Input.SetKey(KeyCode.BackQuote, false);
        Step(40);
        Assert.True(button.logContainer.activeSelf);
    }
}
