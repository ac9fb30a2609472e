using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class AnalyticsManager : MonoBehaviour
{
    void Awake()
    {
        //Handles loading the stack
        LoadStack();
    }
    /// <summary>
    /// Relies on Awake having run LoadStack first; eventStack is null until then.
    /// </summary>
    void Update()
    {
        //Handles saving the stack in case there is a new event
        SaveStackIfNecessary();
    }

    /// <summary>
    /// Setters are public but getters private; NewEvent copies the current values into each event,
    /// so later changes leave already created events unchanged.
    /// </summary>
    public static string Userid { private get; set; }
    public static Gender Gender { private get; set; }
    public static int Birthyear { private get; set; }

    //Sets whether the current user is male or not as well as the birthyear
    public static void SetUser(string userid, bool male, int birthyear)
    {
        SetUserID(userid);
        SetMale(male);
        SetBirthYear(birthyear);
    }
    public static void SetUser(bool male, int birthyear)
    {
        SetMale(male);
        SetBirthYear(birthyear);
    }
    public static void SetUserID(string userid)
    {
        Userid = userid;
    }
    public static void SetMale(bool male)
    {
        Gender = male ? Gender.Male : Gender.Female;
    }
    public static void SetBirthYear(int birthyear)
    {
        Birthyear = birthyear;
    }

    //Used to track custom Events. Unity supports a special event called "CustomEvents" this script re-implements this and adds some more functions for Network-Conditions
    private static List<CustomEvent> currentEvents = new List<CustomEvent>();

    /// <summary>
    /// Events are built in three steps: NewEvent, then any AddParameter calls, then SendEvent.
    /// Nothing is sent until SendEvent runs.
    /// </summary>
    public static void NewEvent(string name)
    {
        currentEvents.Add(new CustomEvent(Userid, Gender, Birthyear, name));
    }
    private static void NewEvent(CustomEvent copyUser, string name)
    {
        currentEvents.Add(new CustomEvent(copyUser, name));
    }
    public static void AddParameter(string name, string value)
    {
        // With no pending event the parameter is silently dropped.
        if (currentEvents.Count > 0)
        {
            currentEvents.last().AddParameter(new CustomParameter(name, value));
        }
    }
    public static void AddParameter(string name, int value)
    {
        if (currentEvents.Count > 0)
        {
            currentEvents.last().AddParameter(new CustomParameter(name, value));
        }
    }
    public static void AddParameter(string name, float value)
    {
        if (currentEvents.Count > 0)
        {
            currentEvents.last().AddParameter(new CustomParameter(name, value));
        }
    }
    public static void AddParameter(string name, bool value)
    {
        if (currentEvents.Count > 0)
        {
            currentEvents.last().AddParameter(new CustomParameter(name, value));
        }
    }
    public static void SendEvent()
    {
        if (currentEvents.Count > 0)
        {
            CustomEvent customEvent = currentEvents.Pop();
            eventStack.AddCustomEvent(customEvent); //This puts the event onto the stack
            eventStack.Flush(); //This makes sure the event is not Stuck if for some reason it hasn't been flushed yet
        }
    }

    //The Event-Stack handles the saving and loading of events in case one of them needs to be cached offline
    private static EventStack eventStack;
    [System.Serializable] private class EventStack
    {
        bool unsaved = false;
        bool tooManyRequests = false;

        [SerializeField] List<CustomEvent> stack = new List<CustomEvent>();

        public void AddCustomEvent(CustomEvent customEvent)
        {
            unsaved = true; //Marks the stack as changed
            stack.Add(customEvent); //Saves the event onto the stack
            Flush(); //Flushes the stack to empty it
        }
        /// <summary>
        /// Sends from the front of the list. The loop always ends: Ok or another error removes one
        /// event, an error adds at most one analyticsError event, a failing analyticsError event
        /// adds nothing, and TooManyRequests returns at once.
        /// </summary>
        public void Flush()
        {
            //As long as there are events in the stack this loop will run
            while (stack.Count > 0) 
            {
                CustomEvent customEvent = stack[0]; //Selects the next event in the stack
                AnalyticsResult result = customEvent.Send(); //Sends the selected event and captures the response
                switch (result) //Handles the server response accordingly by either...
                {
                    case AnalyticsResult.TooManyRequests: //...stopping due to oversending (stays in the stack)...
                        if (!tooManyRequests) //...and queueing a single event that reports the oversending
                        {
                            CustomEvent tooManyRequestsEvent = new CustomEvent(customEvent, "analyticsTooManyRequests");
                            stack.Add(tooManyRequestsEvent);
                            // Stays set until an event succeeds, so a run of throttled flushes
                            // queues only one report.
                            tooManyRequests = true;
                            unsaved = true;
                        }
                        // The throttled event stays first, so the next Flush, from a later
                        // SendEvent or LoadStack, retries it before anything queued behind it.
                        return;
                    case AnalyticsResult.Ok: //...removing the event from the stack on success...
                        stack.Shift();
                        unsaved = true;
                        tooManyRequests = false;
                        break;
                    default: //..., on a different error (deletes the event from the stack) as well as sending an error-event....
                        stack.Shift();
                        unsaved = true;
                        if (customEvent.eventName != "analyticsError")//...unless the failed event was an error event already in which case the message will just be discarded...
                        {
                            CustomEvent errorEvent = new CustomEvent(customEvent, "analyticsError");
                            errorEvent.AddParameter(new CustomParameter("event", customEvent.eventName));
                            errorEvent.AddParameter(new CustomParameter("error", result.ToString()));
                            stack.Add(errorEvent);
                        }
                        break;
                }
            }
        }
        public static EventStack LoadStack()
        {
            if (!OPrefs.HasKey("AnalyticsStack")) //If prefs aren't saved yet return empty stack
            {
                return new EventStack();
            }
            else //Otherwise load it from there
            {
                return JsonUtility.FromJson<EventStack>(OPrefs.GetString("AnalyticsStack"));
            }
        }
        public bool NeedsSaving()
        {
            return unsaved;
        }
        public void SaveStack()
        {
            unsaved = false;
            OPrefs.SetString("AnalyticsStack", JsonUtility.ToJson(this));
        }
    }
    /// <summary>
    /// The stored stack is read only while the static field is empty; later calls keep the
    /// in-memory stack but still flush it.
    /// </summary>
    public static void LoadStack()
    {
        if (eventStack == null) //Only loads the stack if necessary
        {
            eventStack = EventStack.LoadStack(); //Loads the stack from saved data
        }
        eventStack.Flush(); //Flushes the stack... read above
    }
    public static void SaveStackIfNecessary()
    {
        if (eventStack.NeedsSaving())
        {
            eventStack.SaveStack();
        }
    }

    //Custom Events
    [System.Serializable] private class CustomEvent
    {
        [field: SerializeField] public string eventName { get; private set; }
        [SerializeField] string userid;
        [SerializeField] Gender gender;
        [SerializeField] int birthyear;
        [SerializeField] List<CustomParameter> parameters = new List<CustomParameter>();

        public CustomEvent(string userid, Gender gender, int birthyear, string eventName)
        {
            this.userid     = userid;
            this.gender     = gender;
            this.birthyear  = birthyear;
            this.eventName  = eventName;
        }
        /// <summary>
        /// Report events reuse the user values of the event they describe, not the current static
        /// ones.
        /// </summary>
        public CustomEvent(CustomEvent copyUser, string eventName)
        {
            this.userid     = copyUser.userid;
            this.gender     = copyUser.gender;
            this.birthyear  = copyUser.birthyear;
            this.eventName  = eventName;
        }

        public void AddParameter(CustomParameter parameter)
        {
            parameters.Add(parameter);
        }
        public AnalyticsResult Send()
        {
            Dictionary<string, object> parameterDictionary = new Dictionary<string, object>();
            for (int i = 0; i < parameters.Count; i++)
            {
                parameters[i].AddToDictionary(parameterDictionary);
            }

            if (userid == null || userid.Length == 0)
            {
                // The fallback is written into the event, so retries send it too.
                userid = "nameless"; //If there is no id set set it to "nameless" to prevent errors
            }
            // Unity Analytics holds one user at a time, so each event sets its own user values
            // right before sending.
            Analytics.SetUserId(userid);
            Analytics.SetUserGender(gender);
            Analytics.SetUserBirthYear(birthyear);
            return Analytics.CustomEvent(eventName, parameterDictionary);
        }
    }
    [System.Serializable] private class CustomParameter
    {
        [SerializeField] string name;
        [SerializeField] string value;
        [SerializeField] Type type;

        public CustomParameter(string name, string value)
        {
            this.name   = name;
            this.value  = value;
            type        = Type.String;
        }
        public CustomParameter(string name, int value)
        {
            this.name   = name;
            // Values are kept as strings with a type tag and parsed back in GetTrueValue, so one
            // string field holds every kind.
            this.value  = value.ToString();
            type        = Type.Int;
        }
        public CustomParameter(string name, float value)
        {
            this.name   = name;
            this.value  = value.ToString();
            type        = Type.Float;
        }
        public CustomParameter(string name, bool value)
        {
            this.name   = name;
            this.value  = value.ToString();
            type        = Type.Bool;
        }

        public enum Type { String, Int, Float, Bool }

        public object GetTrueValue()
        {
            switch (type)
            {
                case Type.String:
                    return value;
                case Type.Int:
                    return int.Parse(value);
                case Type.Float:
                    return float.Parse(value);
                case Type.Bool:
                // Any unknown type is parsed as a bool.
                default:
                    return bool.Parse(value);
            }
        }

        public void AddToDictionary(Dictionary<string, object> dictionary)
        {
            // A parameter name repeated on one event keeps its last value.
            dictionary[name] = GetTrueValue();
        }
    }
}
