/*
 * Turns pointer input on the character image into calls on the showcase manager: horizontal drags
 * rotate its camera and short taps play a random animation. Enabling or disabling this panel
 * switches the showcase on or off. Awake wires the handlers and replaces the inspector's manager
 * with the one held by the event manager.
 */
using UnityEngine ;
using UnityEngine.UI ;

public class CharacterShowcaseUI : MonoBehaviour 
{
	public MyCharacterShowcaseManager m_MyCharacterShowcaseManager;

	public GameObject m_CharacterImage;
	public float m_Speed;
	private Vector2 m_PressPos;

	private void Awake ()
	{
		m_MyCharacterShowcaseManager = MyGameEventManager.s_MyGameEventManager.m_MyCharacterShowcaseManager;
		MyEventTriggerListener.Get(m_CharacterImage).onDrag = OnImageDrag;
		MyEventTriggerListener.Get(m_CharacterImage).onDown = OnImageDown;
		MyEventTriggerListener.Get(m_CharacterImage).onUp = OnImageUp;
	}

	private void OnEnable ()
	{
		m_MyCharacterShowcaseManager.Showcase(true);
	}

	private void OnDisable ()
	{
		m_MyCharacterShowcaseManager.Showcase(false);
	}

	/// <summary>
	/// 拖圖片
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="eventData">Event data.</param>
	public void OnImageDrag (GameObject go,UnityEngine.EventSystems.PointerEventData eventData)
	{
		float valueX = 0;
		float valueY = 0 ;

		Vector2 normalized = eventData.delta.normalized ;

		// Only drags within about 60 degrees of horizontal rotate. The amount uses the squared
		// delta, so a delta of (4, 0) gives 16 × m_Speed × deltaTime, and the vertical value stays
		// 0.
		if(normalized.x > 0.5f)
		{
			valueX = eventData.delta.sqrMagnitude * m_Speed * Time.deltaTime ;
		}
		else if(normalized.x < -0.5f)
		{
			valueX = eventData.delta.sqrMagnitude * -m_Speed * Time.deltaTime ;
		}

		m_MyCharacterShowcaseManager.OnRotateCamera(valueY, valueX);
	}

	/// <summary>
	/// 壓住圖片
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="eventData">Event data.</param>
	public void OnImageDown (GameObject go,UnityEngine.EventSystems.PointerEventData eventData)
	{
                m_PressPos = eventData.position;
	}

	/// <summary>
	/// 放開圖片
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="eventData">Event data.</param>
	public void OnImageUp (GameObject go,UnityEngine.EventSystems.PointerEventData eventData)
	{
                // A release within 10 pixels of the press point (squared distance under 100)
                // counts as a tap.
                if ((eventData.position - m_PressPos).sqrMagnitude < 100f)
                {
                    m_MyCharacterShowcaseManager.RandomAnim();
                }
	}
}
