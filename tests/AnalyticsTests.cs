/*
 * Checks AnalyticsManager's static event API against the stub Analytics service. The service's
 * received list records what arrived, and its nextResults queue decides how the coming sends are
 * answered. Every test starts from the constructor's state: a cleared private stack, one manager
 * on a new object, and a known user. Each test builds an event with NewEvent and AddParameter,
 * sends it with SendEvent, and compares the names, users and parameters that arrive with what the
 * manager should do on success, on throttling, on other errors and after a restart.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class AnalyticsTests : SceneTest
{
    /// <summary>Each test is a fresh run of the game: the static stack is gone until Awake loads it.</summary>
    public AnalyticsTests()
    {
        ForgetStack();
        new GameObject("Analytics").AddComponent<AnalyticsManager>();
        // The assertions below expect true to arrive as Gender.Male, with birth year 1990.
        AnalyticsManager.SetUser("player", true, 1990);
    }

    static void ForgetStack()
    {
        // GetField returns null if the private static field is renamed, so SetValue then throws
        // NullReferenceException and every test fails in its constructor.
        typeof(AnalyticsManager).GetField("eventStack", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
    }

    static void Send(string name)
    {
        AnalyticsManager.NewEvent(name);
        AnalyticsManager.SendEvent();
    }

    /// <summary>
    /// Names come in arrival order, so the assertions below also check the order of delivery.
    /// </summary>
    static string[] Received() { return Analytics.received.Select(e => e.name).ToArray(); }

    [Fact]
    public void EventsReachTheServiceWithUserAndTypedParameters()
    {
        AnalyticsManager.NewEvent("level");
        AnalyticsManager.AddParameter("name", "one");
        AnalyticsManager.AddParameter("count", 3);
        AnalyticsManager.AddParameter("ratio", 0.5f);
        AnalyticsManager.AddParameter("won", true);
        AnalyticsManager.SendEvent();
        var e = Analytics.received.Single();
        Assert.Equal(("level", "player", Gender.Male, 1990), (e.name, e.userId, e.gender, e.birthYear));
        Assert.Equal(new Dictionary<string, object> { { "name", "one" }, { "count", 3 }, { "ratio", 0.5f }, { "won", true } }, e.parameters);

        // An empty user id is expected to reach the service as "nameless".
        AnalyticsManager.SetUserID("");
        Send("anonymous");
        Assert.Equal("nameless", Analytics.received.Last().userId);

        AnalyticsManager.NewEvent("twice");
        AnalyticsManager.AddParameter("count", 1);
        // The same key is added twice. The check at index 2, the "twice" event, expects the later
        // value 2 to win.
        AnalyticsManager.AddParameter("count", 2);
        AnalyticsManager.SendEvent();
        Send("after");
        Assert.Equal(new[] { "level", "anonymous", "twice", "after" }, Received());
        Assert.Equal(2, Analytics.received[2].parameters["count"]);
    }

    [Fact]
    public void AThrottledEventStaysFirstAndIsReportedOnce()
    {
        // Two throttled answers are queued, and nothing arrives from the first send. The next send
        // must deliver the held event first, then a single throttle report, then the new event.
        Analytics.nextResults.Enqueue(AnalyticsResult.TooManyRequests);
        Analytics.nextResults.Enqueue(AnalyticsResult.TooManyRequests);
        Send("first");
        Assert.Empty(Analytics.received);
        Send("second");
        Assert.Equal(new[] { "first", "analyticsTooManyRequests", "second" }, Received());
    }

    [Fact]
    public void AnotherErrorDropsTheEventAndReportsIt()
    {
        // Any result other than throttling drops the event. It is replaced by an "analyticsError"
        // report that carries the event's name and the result's name.
        Analytics.nextResults.Enqueue(AnalyticsResult.InvalidData);
        Send("broken");
        var report = Analytics.received.Single();
        Assert.Equal("analyticsError", report.name);
        Assert.Equal(new Dictionary<string, object> { { "event", "broken" }, { "error", "InvalidData" } }, report.parameters);

        // Over both sends only one more event arrives, "after". Neither "again" nor any report of
        // it reaches the service.
        Analytics.nextResults.Enqueue(AnalyticsResult.InvalidData);
        Analytics.nextResults.Enqueue(AnalyticsResult.InvalidData);
        Send("again");
        Send("after");
        Assert.Equal(new[] { "analyticsError", "after" }, Received());
    }

    [Fact]
    public void AStackSavedByUpdateIsSentByTheNextRunsAwake()
    {
        Analytics.nextResults.Enqueue(AnalyticsResult.TooManyRequests);
        Analytics.nextResults.Enqueue(AnalyticsResult.TooManyRequests);
        AnalyticsManager.NewEvent("saved");
        AnalyticsManager.AddParameter("score", 12);
        AnalyticsManager.SendEvent();
        // One frame lets the manager's Update run while the throttled event is still held.
        Step();

        // Reset destroys the scene, and ForgetStack clears the static stack, so only data saved by
        // the earlier run can bring the event back. The new user shows that the saved event keeps
        // the user it was created with.
        PlayerLoop.Reset();
        ForgetStack();
        AnalyticsManager.SetUser("someone else", false, 2000);
        new GameObject("Analytics").AddComponent<AnalyticsManager>();
        // Both events arrive during AddComponent, because the stub calls Awake inside
        // AddComponent.
        Assert.Equal(new[] { "saved", "analyticsTooManyRequests" }, Received());
        var e = Analytics.received[0];
        Assert.Equal(("player", Gender.Male, 1990, 12), (e.userId, e.gender, e.birthYear, (int)e.parameters["score"]));
    }
}
