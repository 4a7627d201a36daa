/*
 * Holds a level's scene points and acts on them through MyGameEventManager. It can add the current
 * stage's key item as a test, show the anger button, or move the player to the save point.
 */
using UnityEngine;

/// <summary>
/// 關卡的場景物件：區域觸發、Boss 位置、存檔點。
/// </summary>
public class StageManagerControl : MonoBehaviour
{
    public GameObject AreaTirgger;
    public Transform m_trBossPos;
    public Transform m_trSavePointPos;

    // 測試用：把此關的關鍵道具放進背包
    public void TestAddKeyItem()
    {
        // Indexing the map directly throws when the current chapter has no stage entry.
        int itemID = StageStaticData.s_StageMap[PlayerSaveData.s_PlayerData.NowChapterID].KeyItemID;
        if (GameItemStaticDate.s_GameItemMap.ContainsKey(itemID))
        {
            // The item rules apply here, so a trash or use-on-get key item does not reach the bag.
            MyGameEventManager.s_MyGameEventManager.m_MyGameItemManager.AddGameItem(itemID, 1);
        }
    }

    // 顯示極限突破按鈕
    public void OnShowAngerButton()
    {
        MyGameEventManager.s_MyGameEventManager.m_GameManagerControl.m_MainUI.m_gAngerButton.SetActive(true);
    }

    // 主角移到存檔點
    public void OnToSavePoint()
    {
        // Reaches the player through m_GameManagerControl, which is null outside a level.
        Transform player = MyGameEventManager.s_MyGameEventManager.m_GameManagerControl.m_CharacterManager.player.transform;
        player.position = m_trSavePointPos.position;
        player.rotation = m_trSavePointPos.rotation;
    }
}
