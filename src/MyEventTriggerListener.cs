/*
 * Forwards EventSystem pointer down, up and drag callbacks on one GameObject to assignable
 * delegates, passing the object and the event data. Get reuses an existing listener, so repeated
 * calls share one component.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 把指標事件(按下、放開、拖曳)轉給委派
/// </summary>
public class MyEventTriggerListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
	public delegate void VoidDelegate(GameObject go, PointerEventData eventData);

	/// <summary>
	/// These are plain delegate fields: assigning with = replaces any earlier handler, while +=
	/// chains them.
	/// </summary>
	public VoidDelegate onDrag;
	public VoidDelegate onDown;
	public VoidDelegate onUp;

	/// <summary>
	/// 取得物件上的監聽元件，沒有就加一個
	/// </summary>
	public static MyEventTriggerListener Get(GameObject go)
	{
		MyEventTriggerListener listener = go.GetComponent<MyEventTriggerListener>();
		// Unity's overloaded null check also treats a destroyed component as missing.
		if (listener == null)
		{
			listener = go.AddComponent<MyEventTriggerListener>();
		}
		return listener;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (onDown != null)
			onDown(gameObject, eventData);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (onUp != null)
			onUp(gameObject, eventData);
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (onDrag != null)
			onDrag(gameObject, eventData);
	}
}
