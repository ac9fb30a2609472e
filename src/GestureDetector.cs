/*
 * Routes finger presses to gesture detectors on the interaction hotspots under each finger, and
 * decides which detected gesture owns which fingers. A press raycasts for hotspots, links the
 * finger and its hotspots both ways, builds one detector set per gesture type those hotspots
 * offer, and starts them. Every finger update feeds all sets and re-checks each finger. A release
 * ends that finger's sets, checks once more and then drops all state for the finger. The linked
 * dictionaries must change together, and AssignFingerToHotspots, AssignDetectorSetsToFingers,
 * RemoveFinger and RemoveDetectorSet keep them in step.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;
using System.Collections.Generic;

public class GestureDetector : MonoBehaviour, IFingerChangeListener {

	private int layerMask;
	private static GestureDetector instance;
	/// <summary>
	/// Static, so blocking applies across instances. Only new presses are ignored; fingers already
	/// tracked still get moves, updates and releases.
	/// </summary>
	private static bool blocked;

	[Header("Settings")]
	public GestureSettings settings;
	public InteractionHotspot screenHotspot;

	[Header("State")]
	public int fingersPressed;
	[Buttons("Debug", "Debug")] public Nothing debug;

	public List<FingerMetrics> fingersActive = new List<FingerMetrics>();

	/// <summary>
	/// hotspotToFingers and fingerToHotspots hold the same links from both sides. Each hotspot's
	/// list is in press order, which GetFingers relies on, and a hotspot is dropped once its list
	/// is empty.
	/// </summary>
	public Dictionary<InteractionHotspot, List<FingerMetrics>> hotspotToFingers = new Dictionary<InteractionHotspot, List<FingerMetrics>>();
	public Dictionary<FingerMetrics, List<InteractionHotspot>> fingerToHotspots = new Dictionary<FingerMetrics, List<InteractionHotspot>>();

	/// <summary>
	/// Candidate sets for each finger, including multi-finger sets created by a later press that
	/// reuse this finger.
	/// </summary>
	public Dictionary<FingerMetrics, List<TouchDetectorSet>> fingerToDetectorSets = new Dictionary<FingerMetrics, List<TouchDetectorSet>>();
	/// <summary>
	/// Holds a key for every tracked finger. A null value means no set has claimed the finger yet,
	/// and only then does CheckResults search for one.
	/// </summary>
	public Dictionary<FingerMetrics, TouchDetectorSet> fingerToActiveSet = new Dictionary<FingerMetrics, TouchDetectorSet>();
	/// <summary>
	/// Every live set, held once; all of them get OnTouchChange on each update.
	/// </summary>
	public List<TouchDetectorSet> allDetectorSets = new List<TouchDetectorSet>();

	/// <summary>
	/// One detector bound to one hotspot, the result object its Setup returned, and the fingers it
	/// watches. Several fingers may share one set.
	/// </summary>
	public class TouchDetectorSet{
		public ITouchDetector detector;
		public InteractionHotspot hotspot;
		public GestureResult result;
		public List<FingerMetrics> fingers;
	}


	/// <summary>
	/// Largest finger count of any gesture seen in CreateDetectorSets. It only grows, and
	/// CheckResults starts its search from it.
	/// </summary>
	private int maxFingers;

	private void Awake(){
		instance = this;
		CustomAwake();
	}
		
	/// <summary>
	/// Returns the cached instance, otherwise one found in the scene, otherwise a new GameObject
	/// carrying a fresh component.
	/// </summary>
	public static GestureDetector Get(){
		if(instance == null){
			instance = FindObjectOfType<GestureDetector>();
		}

		if(instance == null){
			GameObject container = new GameObject();
			container.name = "GestureDetector";
			instance = container.AddComponent<GestureDetector>();
		}

		return instance;
	}

	void OnDestroy(){
		instance = null;
	}

	void CustomAwake(){
		// Index of the layer named Interaction, passed to both raycasts in FindHotspots.
		this.layerMask = LayerMask.NameToLayer("Interaction");
	}


	void Start(){
		FingerManager.AddFingerChangeListener(this);
		FingerManager.SetMetricsRequired();
	}


	public static void BlockInput(){
		blocked = true;
	}

	public static void UnblockInput(){
		blocked = false;
	}


	/// <summary>
	/// Debug data
	/// </summary>
	public void Debug(){
		Log.m("GestureDetectorDebug", "Gesture Detector Debug START!");
		if(fingersActive.Count != 0) Log.m ("GestureDetectorDebug", fingersActive.Join (", ", a => a.fingerID + " for " + a.GetDuration() + "s"));
		foreach(var h2f in hotspotToFingers) Log.m ("GestureDetectorDebug", h2f.Key.name + " ~ " + h2f.Value.Join (", ", a => a.fingerID + ""));
		foreach(var f2h in fingerToHotspots) Log.m ("GestureDetectorDebug", f2h.Key.fingerID + " @ " + f2h.Value.Join (", ", a => a.name));
		foreach(var f2d in fingerToDetectorSets) {
			Log.m ("GestureDetectorDebug", f2d.Key.fingerID + " has " + f2d.Value.Join (", ", a => a.detector.GetType().Name));
			if (fingerToActiveSet.ContainsKey (f2d.Key) && fingerToActiveSet [f2d.Key] != null) {
				Log.m ("GestureDetectorDebug", f2d.Key.fingerID + " current " + fingerToActiveSet [f2d.Key].detector.GetType ().Name);
			} else if(fingerToActiveSet.ContainsKey (f2d.Key)){
				Log.m ("GestureDetectorDebug", f2d.Key.fingerID + " currently NULL");
			} else {
				Log.m ("GestureDetectorDebug", f2d.Key.fingerID + " current detector not set");
			}
		}
		if (allDetectorSets.Count != 0) {
			Log.m ("GestureDetectorDebug", allDetectorSets.Join (", ", a => a.detector.GetType ().Name));
		}
		Log.m ("GestureDetectorDebug", "Gesture Detector Debug DONE! No output? Then gesture detector is empty");
	}
		

	/// <summary>
	/// Hard input
	/// </summary>
	public void OnFingerPressed(FingerMetrics finger, Vector2 position){
		if (blocked)
			return;

		List<InteractionHotspot> hotspots = FindHotspots (finger, position);
		if (hotspots.Count > 0) {
			Log.m ("GestureDetector", "Pressed on " + hotspots.Join (", ", a => a.gameObject.name) + " @ " + position + ". Finger ID " + finger.fingerID);
		} else {
			Log.w ("GestureDetector", "Pressed on NO HOTSPOT at all... @ " + position + ". Finger ID " + finger.fingerID);
			return;
		}
		fingersActive.Add(finger);
		// Null marks the finger as tracked but not yet claimed by any set.
		fingerToActiveSet.Add (finger, null);

		// Must run before CreateDetectorSets, which reads hotspotToFingers, now including this
		// finger, to decide whether multi-finger gestures have enough fingers.
		AssignFingerToHotspots (hotspots, finger);

		var sets = CreateDetectorSets (hotspots, finger);
		allDetectorSets.AddRange (sets);
		AssignDetectorSetsToFingers (sets);

		foreach (var set in sets) {
			set.detector.OnTouchStart ();
		}

		// A detector may already report results at touch start, so a set can be claimed at once.
		CheckResults (finger);
		fingersPressed++;
	}

	public void OnFingerMoved(FingerMetrics finger, Vector2 position){

	}

	public void OnFingersUpdated(){
		foreach (var set in allDetectorSets) {
			set.detector.OnTouchChange ();
		}

		// Copied to an array because CheckResults can remove fingers from fingersActive during the
		// loop.
		foreach (var finger in fingersActive.ToArray ()) {
			CheckResults (finger);
		}
	}

	public void OnFingerReleased(FingerMetrics finger, Vector2 position){
		// Fingers never tracked, such as presses that hit no hotspot or came while blocked, or
		// fingers already removed after a finished gesture, are ignored.
		if (!fingerToDetectorSets.ContainsKey(finger))
			return;
		foreach (var set in fingerToDetectorSets[finger]) {
			set.detector.OnTouchEnd ();
		}
		// Lets detectors that resolve on touch end claim or finish before the finger's state is
		// removed.
		CheckResults (finger);
		RemoveFinger (finger);
	}

	void RemoveFinger(FingerMetrics finger){
		if (fingerToDetectorSets.ContainsKey (finger)) {
			// RemoveDetectorSet removes the set from this same list, so the list is drained from
			// its end until empty. Shared sets are also detached from the other fingers.
			while (fingerToDetectorSets[finger].Count > 0) {
				RemoveDetectorSet (fingerToDetectorSets[finger].last());
			}
		}

		if (fingerToHotspots.ContainsKey (finger)) {
			foreach(var hotspot in fingerToHotspots[finger]){
				if(hotspotToFingers.ContainsKey(hotspot)){
					hotspotToFingers [hotspot].Remove (finger);
					// A hotspot with no fingers left is dropped, so its count starts from zero on
					// the next press.
					if (hotspotToFingers [hotspot].Count == 0)hotspotToFingers.Remove (hotspot);
				}
			}
		}

		fingerToDetectorSets.Remove (finger);
		fingerToActiveSet.Remove (finger);
		fingersActive.Remove (finger);
		fingerToHotspots.Remove (finger);
	}

	void RemoveDetectorSet(TouchDetectorSet set){
		if (set == null)
			return;

		foreach (var finger in set.fingers) {
			if (fingerToDetectorSets.ContainsKey (finger)) {
				fingerToDetectorSets [finger].Remove (set);
			}
			if (fingerToActiveSet.ContainsKey (finger) && fingerToActiveSet [finger] == set) {
				fingerToActiveSet[finger] = null;
			}
		}

		allDetectorSets.Remove (set);
	}

	/// <summary>
	/// Either gives an unclaimed finger to its best set that has results, or acts on the claimed
	/// set once it is finished or canceled.
	/// </summary>
	void CheckResults(FingerMetrics finger){
		// A finger missing from either map has lost its state, so any leftovers are cleared.
		if (!fingerToActiveSet.ContainsKey (finger) || !fingerToDetectorSets.ContainsKey (finger)) {
			RemoveFinger (finger);
			return;
		}
		if (fingerToActiveSet [finger] == null) {
			// Sets with more fingers win. With maxFingers 2, and both a TAP set and a PINCH set
			// holding results, the pass with fingerCount 2 picks the PINCH set first. Within one
			// count, list order decides.
			for (int fingerCount = maxFingers; fingerCount >= 1; fingerCount--) {
				for (int d = 0; d < fingerToDetectorSets[finger].Count; d++) {
					var set = fingerToDetectorSets[finger][d];
					if (set.fingers.Count == fingerCount && set.result.HasResults()) {
						AssignDetectorSet (set);
						return;
					}
				}
			}

		} else {
			var activeSet = fingerToActiveSet [finger];
			// A finished gesture ends tracking for all of its fingers, so they get no further
			// gestures until pressed again.
			if(activeSet.result.IsFinished()){
				activeSet.hotspot.SendGestureFinished (activeSet.result);
				foreach (var f in activeSet.fingers) RemoveFinger (f);
			} else if(activeSet.result.IsCanceled()){
				activeSet.hotspot.SendGestureCanceled (activeSet.result);
				RemoveDetectorSet (activeSet);
			}
		}

	}

	/// <summary>
	/// Expects every finger of the set to have a key in fingerToActiveSet. Earlier owners of these
	/// fingers are collected once each and told they were revoked before the new owner gets its
	/// result. Revoked sets stay registered.
	/// </summary>
	void AssignDetectorSet(TouchDetectorSet set){
		var oldSets = new List<TouchDetectorSet> ();
		foreach (var f in set.fingers) {
			var oldSet = fingerToActiveSet [f];
			if (oldSet != null && oldSet != set) {
				oldSets.AddUnique (oldSet);
			}
			fingerToActiveSet [f] = set;
		}


		foreach (var oldSet in oldSets) {
			oldSet.hotspot.SendGestureRevoked (oldSet.result);
		}
		set.hotspot.SendGestureResult (set.result);
	}

	void AssignDetectorSetsToFingers(List<TouchDetectorSet> sets){
		DictionaryExtension.OnNew<List<TouchDetectorSet>> onNew = () => { return new List<TouchDetectorSet> (); };
		foreach (var set in sets) {
			foreach(var finger in set.fingers){
				fingerToDetectorSets.GetOrSet (finger, onNew).Add (set);
			}
		}
	}

	void AssignFingerToHotspots(List<InteractionHotspot> hotspots, FingerMetrics finger){
		DictionaryExtension.OnNew<List<FingerMetrics>> onNew = () => { return new List<FingerMetrics> (); };
		fingerToHotspots.SetGuaranteed (finger, hotspots);

		foreach(var hotspot in hotspots){
			hotspotToFingers.GetOrSet (hotspot, onNew).Add (finger);
		}
	}

	List<InteractionHotspot> FindHotspots(FingerMetrics finger, Vector2 position){
		var list = new List<InteractionHotspot> ();

		// Over UI, only UI graphics are raycast. Otherwise the 2D world raycast runs and
		// screenHotspot, when set, is appended last, so it only gets gesture types that no hit
		// hotspot took in CreateDetectorSets.
		if (!EventSystem.current.IsPointerOverGameObject (finger.fingerID)) {
			list.AddRange (oPhysics.ScreenRaycast2DAll<InteractionHotspot> (position, oPhysics.Condition.LOWEST_Z, layerMask));
			list.AddNonNull (screenHotspot);
		} else {
			list.AddRange (oPhysics.GraphicsRaycastAll<InteractionHotspot> (position, layerMask));
		}

		return list;
	}


	List<TouchDetectorSet> CreateDetectorSets(List<InteractionHotspot> hotspots, FingerMetrics finger){
		var sets = new List<TouchDetectorSet> ();

		// Each gesture type gets at most one set per press. It goes to the first hotspot, in
		// FindHotspots order, that offers the type and has enough fingers.
		var createdTypes = new List<GestureType> ();
		foreach (var hotspot in hotspots) {
			foreach (var gesture in hotspot.gestures) {
				var type = gesture.type;
				var requiredFingers = type.GetRequiredFingerCount ();
				// Updated before the finger check, so gestures skipped for lack of fingers still
				// raise the bound.
				maxFingers = Mathf.Max (maxFingers, requiredFingers);

				if (requiredFingers > hotspotToFingers [hotspot].Count)
					continue;

				if (!createdTypes.Contains (type)) {
					createdTypes.Add (type);

					var set = new TouchDetectorSet ();
					set.detector = type.CreateDetector (this.settings);
					// The type is already in createdTypes, so no later hotspot gets a set of this
					// type either.
					if (set.detector == null)
						continue;


					var fingers = GetFingers (hotspot, requiredFingers);


					sets.Add (set);
					set.fingers = fingers;
					set.hotspot = hotspot;
					set.result = set.detector.Setup (fingers);
				}
			}
		}

		return sets;
	}


	List<FingerMetrics> GetFingers(InteractionHotspot hotspot, int count){
		
		// Takes the most recently pressed fingers. With a list of [A, B, C] and count 2,
		// GetRange(1, 2) yields [B, C]. CreateDetectorSets ensures count never exceeds the list
		// size.
		return hotspotToFingers [hotspot].GetRange (hotspotToFingers [hotspot].Count - count, count);
	}
}
