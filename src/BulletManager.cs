/*
 * Moves one shared bullet to the pointer when a button is hit, parents it under the selected UI
 * object and sends it Pop, then reparents it back here one second later.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BulletManager : SingletonBehaviour<BulletManager>
{

	public EventSystem eventSystem;
	public Transform bullet;

	protected override void OnDestroying ()
	{
	}

	protected override void OnEnabling ()
	{
	}

	protected override void OnInitialize ()
	{
	}

	public void OnButtonHit ()
	{
		if (eventSystem.currentSelectedGameObject == null)
			return;

		// Drops a pending ResetBullet from an earlier hit, so the one-second timer restarts from
		// this hit.
		CancelInvoke ();
		// Turning the bullet off and on again runs its OnDisable and OnEnable before Pop is sent.
		bullet.gameObject.SetActive (false);
		bullet.SetParent (eventSystem.currentSelectedGameObject.transform, true);
		bullet.position = Camera.main.ScreenToWorldPoint (Input.mousePosition).setz (0f);
		bullet.gameObject.SetActive (true);
		bullet.SendMessage ("Pop");
		Invoke ("ResetBullet", 1f);
	}

	void ResetBullet ()
	{
		bullet.SetParent (transform, true);
	}
}
