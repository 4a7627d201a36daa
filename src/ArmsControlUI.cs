/*
 * Weapon panel that takes the shared item manager from the event manager on Awake.
 */
using UnityEngine ;
using UnityEngine.UI ;

public class ArmsControlUI : MonoBehaviour 
{
	private MyGameItemManager m_MyGameItemManager;
	
	private void Awake ()
	{
		m_MyGameItemManager = MyGameEventManager.s_MyGameEventManager.m_MyGameItemManager;
	}
}
