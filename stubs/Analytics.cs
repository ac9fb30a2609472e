// Stand-in for the Unity engine: Unity Analytics. It records each custom event with the user values set when it came,
// and answers Ok unless a test's own call has queued its next answers.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum Gender { Male, Female, Unknown }

    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

    public class ReceivedEvent
    {
        public string name, userId;
        public Gender gender;
        public int birthYear;
        public Dictionary<string, object> parameters;
    }

    public static class Analytics
    {
        static string userId;
        static Gender gender = Gender.Unknown;
        static int birthYear;

        /// <summary>Stand-in only: the events accepted so far.</summary>
        public static List<ReceivedEvent> received = new List<ReceivedEvent>();
        /// <summary>Stand-in only: the answers to give next, in order; Ok once empty.</summary>
        public static Queue<AnalyticsResult> nextResults = new Queue<AnalyticsResult>();

        public static AnalyticsResult SetUserId(string id) { userId = id; return AnalyticsResult.Ok; }
        public static AnalyticsResult SetUserGender(Gender g) { gender = g; return AnalyticsResult.Ok; }
        public static AnalyticsResult SetUserBirthYear(int year) { birthYear = year; return AnalyticsResult.Ok; }

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var result = nextResults.Count > 0 ? nextResults.Dequeue() : AnalyticsResult.Ok;
            if (result == AnalyticsResult.Ok)
                received.Add(new ReceivedEvent { name = customEventName, userId = userId, gender = gender, birthYear = birthYear, parameters = new Dictionary<string, object>(eventData) });
            return result;
        }

        internal static void Reset()
        {
            userId = null;
            gender = Gender.Unknown;
            birthYear = 0;
            received.Clear();
            nextResults.Clear();
        }
    }
}
