/*
 * Opens and closes a chat group and a popup group of screen objects by broadcasting Pop or Unpop
 * to each object in the matching list, and builds an advice prompt through the Popup singleton.
 * Each group has an open flag and a one-second cooldown. Show and Hide do nothing while the
 * cooldown runs or when the group is already in the requested state. Update counts both cooldowns
 * down and maps the P and C keys to the toggles.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlowManager : SingletonBehaviour<FlowManager>
{
	[Header("Chat Screen")]
	public List<GameObject> chatScreenObjects;
	bool chatOpened = false;
	/// <summary>
	/// Seconds until chat may change state again. It keeps falling below zero while idle, and the
	/// checks only test whether it is above zero.
	/// </summary>
	float chatToggleDelay;

	[Header("Popup Screen")]
	public List<GameObject> popupScreenObjects;
	bool popupOpened = false;
	float popupToggleDelay;

	protected override void OnDestroying ()
	{ }

	protected override void OnEnabling ()
	{ }

	protected override void OnInitialize ()
	{ }
    
    public void AskAdvice()
    {
        // Builds a two-button popup with an input field: the main button calls SendAdvice, and the
        // cancel button has no callback.
        SingletonBehaviour<Popup>.Get().ShowPopup("Vraag advies", "Als je er niet uit komt kun je een vraag stellen aan vader. Let wel op, dit kost wel 2 minuten van je tijd. Denk goed na over de vraag.")
            .SetDoubleButtoned()
            .SetMainButton("Verzenden", SendAdvice, Popup.ButtonStyle.POSITIVE)
            .SetExtraButton("Annuleer", null, Popup.ButtonStyle.NEGATIVE)
            .ShowInputField(true);
    }
    
    void SendAdvice()
    {
        
    }

	// CHAT
	public void ToggleChat() 
	{
		if (chatOpened)
			HideChat ();
		else
			ShowChat ();
	}

	public void ShowChat() 
	{
		if (chatToggleDelay > 0f)
			return;
		
		if (chatOpened)
			return;

		chatToggleDelay = 1f;
		chatOpened = true;

		foreach (GameObject chatScreenObject in chatScreenObjects)
			chatScreenObject.BroadcastMessage ("Pop", SendMessageOptions.DontRequireReceiver);
	}

	public void HideChat() 
	{
		if (chatToggleDelay > 0f)
			return;
		
		if (!chatOpened)
			return;

		chatToggleDelay = 1f;
		chatOpened = false;
		
		foreach (GameObject chatScreenObject in chatScreenObjects)
			chatScreenObject.BroadcastMessage ("Unpop", SendMessageOptions.DontRequireReceiver);
	}


	// POPUP
	public void TogglePopup() 
	{
		if (popupOpened)
			HidePopup ();
		else
			ShowPopup ();
	}

	public void ShowPopup() 
	{
		if (popupToggleDelay > 0f)
			return;
		
		if (popupOpened)
			return;

		popupToggleDelay = 1f;
		popupOpened = true;

		foreach (GameObject popupScreenObject in popupScreenObjects)
			popupScreenObject.BroadcastMessage ("Pop", SendMessageOptions.DontRequireReceiver);
	}

	public void HidePopup() 
	{
		if (popupToggleDelay > 0f)
			return;

		if (!popupOpened)
			return;

		popupToggleDelay = 1f;
		popupOpened = false;

		foreach (GameObject popupScreenObject in popupScreenObjects)
			popupScreenObject.BroadcastMessage ("Unpop", SendMessageOptions.DontRequireReceiver);
	}


	void Update ()
	{
		// Both cooldowns count down every frame with no floor, so a toggle is allowed again one
		// second after the last change.
		chatToggleDelay -= Time.deltaTime;
		popupToggleDelay -= Time.deltaTime;

		if (Input.GetKeyUp (KeyCode.P))
			TogglePopup ();
		if (Input.GetKeyUp (KeyCode.C))
			ToggleChat ();
	}
	
}
