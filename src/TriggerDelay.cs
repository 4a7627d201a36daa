/*
 * Keeps the BoxCollider off until fDelay seconds of active game time pass after
 * OnOpenTriggerDelay, then turns it on once.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class TriggerDelay : MonoBehaviour
{
	[SerializeField]
	private float fDelay;

	[SerializeField]
	private bool isOpen;

	private float fPassedTime;

	private void Start()
	{
	}

	private void OnEnable()
	{
		this.OnSetTrigger(false);
	}

	private void Update()
	{
		if (!this.isOpen)
		{
			return;
		}
		if (MyGameEventManager.s_MyGameEventManager.m_GameManagerControl.IsGameActive())
		{
			this.OnCountDelay();
		}
	}

	private void OnCountDelay()
	{
		if (this.isOpen)
		{
			this.fPassedTime += Time.deltaTime;
			if (this.fPassedTime > this.fDelay)
			{
				this.OnSetTrigger(true);
				// Cleared after OnSetTrigger(true), because OnSetTrigger acts only while isOpen is
				// true.
				this.isOpen = false;
			}
		}
	}

	private void OnSetTrigger(bool isOn)
	{
		// When not open, enabling the object leaves the collider and timer unchanged.
		if (this.isOpen)
		{
			this.fPassedTime = 0f;
			GetComponent<BoxCollider>().enabled = isOn;
		}
	}

	public void OnOpenTriggerDelay(float time)
	{
		this.fDelay = time;
		enabled = true;
		gameObject.SetActive(true);
		this.isOpen = true;
		this.OnSetTrigger(false);
	}
}
