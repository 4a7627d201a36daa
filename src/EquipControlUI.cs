/*
 * Holds the equipment panel's links to the slot grid, selection marker, description and item
 * prefab. Awake takes the shared item manager from the event manager, replacing any inspector
 * value.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipControlUI : MonoBehaviour 
{
	public MyGameItemManager m_MyGameItemManager;
	
	/// <summary>
	/// 現在被選中的裝備
	/// </summary>
	[SerializeField, Header("現在被選中的裝備")]
	private GameItemUI m_SelectGameItemUI;

	[SerializeField, Header("現在被選中的角色")]
	private GameObject m_nowSleectCharacter;

	[Header("連結")]
	public RectTransform m_slotsGrid;
	public RectTransform m_select;
	public LocalizeUI m_gameItemDescription;

	[Header("道具的Prefab")]
	public GameObject m_gameItemUI;

	private void Awake()
	{
		m_MyGameItemManager = MyGameEventManager.s_MyGameEventManager.m_MyGameItemManager;
	}

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void SelectGameItem(EquipSlotUI equip)
	{
	}
}
