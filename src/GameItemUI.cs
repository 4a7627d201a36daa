/*
 * Shows one item slot: an icon loaded from "Sprite/" plus the item's picture name from
 * GameItemStaticDate, and in the bag case a count. The overload that takes a MyGameItem fills a
 * bag slot and stores the bag controller. The other overloads set only the icon and clear
 * m_isClick, and one of them also places the object. A click is passed to the stored controller's
 * SelectGameItem only while m_isClick is true, so a clickable slot needs that controller to have
 * been set first.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[System.Serializable]
public class GameItemUI : MonoBehaviour, IPointerClickHandler
{
    private string m_iconPath = "Sprite/";
    private GameItemBagControlUI m_GameItemBagControlUI;

    [Header("道具ID")]
    public int m_ItemID;          //項目id號
    [Header("道具數量")]
    public int m_Number;          //數量
    [SerializeField]
    [Header("道具圖片ID")]
    private string m_iconID;          //項目圖標編號
    [SerializeField]
    [Header("是否可以按")]
    public bool m_isClick = false;  //是否可以按
    [SerializeField]
    [Header("是否被選中")]
    public bool m_isSelect = false;  //是否被選中
    [Header("連結")]
    public Image m_icon;          //圖標
    public Text m_textNumber;

    /// <summary>
    /// Hides the slot by making the icon fully transparent and blanking the count; m_ItemID,
    /// m_Number and the sprite keep their old values.
    /// </summary>
    public void DefaultGameItem()
    {
        m_icon.color = Color.clear;
        m_textNumber.text = string.Empty;
    }
    public void SetGameItem(MyGameItem gameitem, GameItemBagControlUI gameItemBagControlUI)
    {
        m_ItemID = gameitem.itemID;
        m_Number = gameitem.itemNumber;
        m_GameItemBagControlUI = gameItemBagControlUI;

        m_iconID = GameItemStaticDate.s_GameItemMap[gameitem.itemID].ItemPicture;
        m_textNumber.text = gameitem.itemNumber.ToString();
        // The resource path is the fixed prefix plus the picture name, for example "Sprite/"
        // followed by the ItemPicture value.
        m_icon.sprite = MyGameTools.GetSprite(m_iconPath + m_iconID);
    }

    public void SetGameItem(int gameitemId, Vector3 Pos, Quaternion rot)
    {
        m_ItemID = gameitemId;
        m_iconID = GameItemStaticDate.s_GameItemMap[gameitemId].ItemPicture;

        // For items whose ItemProperty is 5 or less, the table picture is replaced by a fixed icon
        // chosen by the current chapter's Story value: Story 2 and Story 3 give the same icon, and
        // any Story value other than 1 to 3 keeps the table picture.
        if (GameItemStaticDate.s_GameItemMap[gameitemId].ItemProperty <= 5)
        {
            if (StageStaticData.s_StageMap[PlayerSaveData.s_PlayerData.NowChapterID].Story == 1)
            {
                m_iconID = "com_185-2";
            }
            else if (StageStaticData.s_StageMap[PlayerSaveData.s_PlayerData.NowChapterID].Story == 2)
            {
                m_iconID = "com_183-2";
            }
            else if (StageStaticData.s_StageMap[PlayerSaveData.s_PlayerData.NowChapterID].Story == 3)
            {
                m_iconID = "com_183-2";
            }
        }

        m_icon.sprite = MyGameTools.GetSprite(m_iconPath + m_iconID);
        // With a null sprite, a Unity Image would draw a plain rectangle, so the Image is turned
        // off instead.
        m_icon.enabled = m_icon.sprite != null;
        // Slots set through this overload ignore clicks, because OnPointerClick checks this flag.
        m_isClick = false;

        transform.position = Pos;
        transform.rotation = rot;
        // Position and rotation come from the caller in world space, and scale is reset to one.
        transform.localScale = Vector3.one;

    }

    public void SetGameItem(int gameitemId)
    {
        m_ItemID = gameitemId;
        m_iconID = GameItemStaticDate.s_GameItemMap[gameitemId].ItemPicture;
        m_icon.sprite = MyGameTools.GetSprite(m_iconPath + m_iconID);
        m_icon.enabled = m_icon.sprite != null;
        m_isClick = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (m_isClick == true)
        {
            m_GameItemBagControlUI.SelectGameItem(this);
        }
    }



}
