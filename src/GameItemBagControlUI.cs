/*
 * Inventory panel that rebuilds its slot grid from the item manager's bag each time it is enabled,
 * and again after an item is used or the bag is sorted, always in the order Cleardata, SetBags,
 * InitButton. Counts above an item's stack limit are split across several slot widgets. Selecting
 * a slot moves a shared marker onto it and enables the use button, which consumes one unit of that
 * item's ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameItemBagControlUI : MonoBehaviour 
{
	public MyGameItemManager m_MyGameItemManager;
	
	/// <summary>
	/// 現在被選中的道具
	/// </summary>
	[SerializeField, Header("現在被選中的道具")]
	private GameItemUI m_SelectGameItemUI;

	[SerializeField, Header("現在被選中的角色")]
	private GameObject m_nowSleectCharacter;

	[Header("連結")]
	public RectTransform m_slotsGrid;
	public RectTransform m_select;
	public LocalizeUI m_gameItemDescription;

	[Header("使用道具按鈕")]
	public Button m_useButton;
	public Image m_useImage;

	[Header("設為快捷鍵按鈕")]
	public Button m_hotKeyButton;
	public Image m_hotKeyImage;

	[Header("整理按鈕")]
	public Button m_sortButton;
	public Image m_sortImage;

	[Header("主角按鈕")]
	public Toggle m_mainCharacterButton;

	[Header("夥伴1按鈕")]
	public Toggle m_TeammateButton1;

	[Header("夥伴2按鈕")]
	public Toggle m_TeammateButton2;

	[Header("道具的Prefab")]
	public GameObject m_gameItemUI;

	private void Awake()
	{
		m_MyGameItemManager = MyGameEventManager.s_MyGameEventManager.m_MyGameItemManager;
	}

	private void OnEnable()
	{
		Cleardata();
		SetBags();
		InitButton();
	}

	private void InitButton()
	{
		m_useButton.interactable = false;
		m_useImage.color  =  Color.clear;
		m_hotKeyButton.interactable = false;
		m_hotKeyImage.color = Color.clear;
	}

	private void Cleardata()
	{
		m_select.gameObject.SetActive(false);
		// The marker may still sit under a slot from the last selection, so it is moved back
		// before the grid's children are removed.
		m_select.SetParent(transform);
		MyGameTools.RemoveAllChildObject(m_slotsGrid);
		m_SelectGameItemUI = null;
	}

	private void SetBags()
	{
		foreach (MyGameItem item in m_MyGameItemManager.MyGameItemBag.Values)
		{
			DividedStack(item.itemID , item.itemNumber);
		}
	}

	private bool DividedStack(int item_id , int item_number)
	{
		// Example: with a stack limit of 99 and 250 items, slots of 99, 99 and 52 are made;
		// exactly 99 gives one full slot, and 0 gives one slot showing 0.
		int rest = item_number - GameItemStaticDate.s_GameItemMap[item_id].ItemStack;
		if(rest > 0)
		{
			MyGameItem item = new MyGameItem(item_id , GameItemStaticDate.s_GameItemMap[item_id].ItemStack);
			CreateGameItemUI(item);
			return DividedStack(item_id , rest);
		}
		else
		{
			MyGameItem item = new MyGameItem(item_id , item_number);
			CreateGameItemUI(item);
		}
		return true;
	}

	private void CreateGameItemUI(MyGameItem gameitem)
	{
		RectTransform g = MyGameTools.AddChild(m_gameItemUI, m_slotsGrid,true);
		GameItemUI ui =g.GetComponent<GameItemUI>();
		ui.SetGameItem(gameitem , this);
	}

	/// <summary>
	/// 選中道具並連接詳細欄位
	/// </summary>
	/// <param name="gameItemUI">被選中的道具</param>
	public void SelectGameItem(GameItemUI gameItemUI)
	{
		// The hot-key button stays disabled; only the use button is enabled again below.
		InitButton();

		if(m_SelectGameItemUI != null)
		{
			m_SelectGameItemUI.m_isSelect = false ;
		}

		//選中
		m_SelectGameItemUI = gameItemUI;
		m_SelectGameItemUI.m_isSelect = true;
		// The marker is reparented onto the selected slot and reset to its center and unit scale,
		// since SetParent keeps the world transform.
		m_select.SetParent(gameItemUI.transform);
		m_select.anchoredPosition = Vector2.zero ;
		m_select.localScale = Vector3.one;
		m_select.gameObject.SetActive(true);
		m_useButton.interactable = true;
		m_useImage.color = Color.white;
	}

	/// <summary>
	/// 使用道具的按鈕效果
	/// </summary>
	public void OnUseGameItem()
	{
		// Consumes by item ID, not by the chosen stack, and needs a prior selection; the use
		// button is interactable only after SelectGameItem.
		m_MyGameItemManager.UseGameItem(m_SelectGameItemUI.m_ItemID , 1);
		Cleardata();
		SetBags();
		InitButton();
	}

	/// <summary>
	/// 設為快捷鍵的按鈕效果
	/// </summary>
	public void OnSetHotKey()
	{
		Debug.Log("設定到快捷鍵");
	}

	/// <summary>
	/// 整理按鈕的效果
	/// </summary>
	public void OnSortGameItem()
	{
		Debug.Log("整理包包");
		m_MyGameItemManager.SortGameItem();
		Cleardata();
		SetBags();
		InitButton();
	}

	public void OnChlickMaincharacterButton(bool isOn)
	{
		if(isOn)
		{
			Debug.Log("選擇了主角");
		}
	}

	public void OnChlickTeammateButtonOne(bool isOn)
	{
		if(isOn)
		{
			Debug.Log("選擇了隊友1");
		}
	}

	public void OnChlickTeammateButtonTwo(bool isOn)
	{
		if(isOn)
		{
			Debug.Log("選擇了隊友1");
		}
	}
}
