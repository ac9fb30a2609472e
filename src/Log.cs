/*
 * An in-game log. Static m, w, e and g calls go through the single instance set in Awake and are
 * dropped while no instance exists. Each message is stored with a LogTag for its tag, which is
 * created once from originalTag under tagPanel. Messages from active tags also go to the Unity
 * console at once. The on-screen text is rebuilt in Update only when doRefresh is set and
 * debugField is visible, so a pending refresh waits until the panel is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Log: MonoBehaviour
{
	public static Log instance;

	public Text debugField;
	public LogTag originalTag;
	public RectTransform tagPanel;

	public bool doRefresh = false;

	public int maxLines = 60;

	Dictionary<string, LogTag> tags = new Dictionary<string, LogTag>();
	List<LogMessage> messages = new List<LogMessage>();

	void Awake() {
		instance = this;

		debugField.text = string.Empty;
	}

	static void AddMessage(LogType type, string tag, string message) {
		if ( instance == null ) { return; }
		instance.addMessage( type, tag, message );
		instance.doRefresh = true;
	}
	void addMessage(LogType type, string tag, string message) {
		LogTag tagObject = null;
		if ( !tags.ContainsKey( tag ) ) {
			tagObject = Pool.get<LogTag>( tagPanel, instance.originalTag );
			tagObject.Setup( tag );
			tags.Add( tag, tagObject );
		} else {
			tagObject = tags[tag];
		}

		LogMessage logMessage;
		// The list keeps up to maxLines + 1 entries. With 60, the 62nd message takes its object
		// from messages.Shift() instead of allocating a new one.
		if (messages.Count > maxLines) {
			logMessage = messages.Shift();
		} else {
			logMessage = new LogMessage();
		}
		logMessage.tag = tagObject;
		logMessage.type = type;
		logMessage.message = message;
		messages.Add( logMessage );

		// Turning a tag off later does not undo what was already sent to the console. The messages
		// stay stored for the on-screen view.
		if (tagObject.active) {
			logMessage.Log();
		}
	}

	public static void m(string tag, string message) {
		Log.AddMessage( LogType.Message, tag, message );
	}
	/// <summary>
	/// The Object overloads log message.ToString() at the same level as their string counterparts.
	/// </summary>
	public static void v(string tag, Object message) {
		Log.m( tag, message.ToString() );
	}
	public static void w(string tag, string message) {
		Log.AddMessage( LogType.Warning, tag, message );
	}
	public static void w(string tag, Object message) {
		Log.w( tag, message.ToString() );
	}
	public static void e(string tag, string message) {
		Log.AddMessage( LogType.Error, tag, message );
	}
	public static void e(string tag, Object message) {
		Log.e( tag, message.ToString() );
	}
	public static void g(string tag, string message) {
		Log.AddMessage( LogType.Good, tag, message );
	}
	public static void g(string tag, Object message) {
		Log.g( tag, message.ToString() );
	}

	void Update() {
		if (!debugField.gameObject.activeInHierarchy) { return; }
		if (doRefresh) {
			Refresh();
		}
		doRefresh = false;
	}

	enum LogType {
		Message,
		Warning,
		Error,
		Good
	}

	class LogMessage {
		public LogType type;
		public LogTag tag;
		public string message;
		/// <summary>
		/// Returns one rich-text line coloured by type and ending in a newline, or an empty string
		/// when the tag is off.
		/// </summary>
		public override string ToString() {
			if (!tag.active) { return string.Empty; }
			switch (type) {
			case LogType.Error:
				return "<color=red>" +    "[" + tag.tagName + "] " + message + "</color>\n";
			case LogType.Good:
				return "<color=#60ff00>" + "[" + tag.tagName + "] " + message + "</color>\n";
			case LogType.Warning:
				return "<color=orange>" +   "[" + tag.tagName + "] " + message + "</color>\n";
			case LogType.Message:
				return "<color=white>" + "[" + tag.tagName + "] " + message + "</color>\n";
			default:
				return string.Empty;
			}
		}
		public void Log() {
			switch (type) {
			case LogType.Error:
				Debug.LogError( "[" + tag.tagName + "] " + message  );
				break;
			case LogType.Good:
				Debug.Log( "[" + tag.tagName + "] " + message  );
				break;
			case LogType.Warning:
				Debug.LogWarning( "[" + tag.tagName + "] " + message  );
				break;
			case LogType.Message:
				Debug.Log( "[" + tag.tagName + "] " + message  );
				break;
			}
		}
	}
	public static void Refresh() {
		if (instance == null) { return; }
		instance.refresh();
	}
	void refresh() {
		debugField.text = string.Empty;
		// Walks from newest to oldest and puts each line in front of the text, so the newest line
		// ends up at the bottom. Only messages from active tags count toward maxLines.
		for ( int i = messages.Count - 1, c = 0; c < maxLines && i >= 0; i-- ) {
			LogMessage message = messages[ i ];
			if (!message.tag.active) { continue; }
			debugField.text = message + debugField.text;
			c++;
		}
	}
}
