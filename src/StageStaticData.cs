/*
 * Loads stage rows from CSV text into s_StageMap, keyed by ID, on the first call that finds the
 * map empty. GetDefaultItemList parses the DefaultItem text into MyGameItem entries the first time
 * it is read and caches them. It checks each item against GameItemStaticDate.s_GameItemMap, so the
 * item table has to be loaded before that first read.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageStaticData
{
    public int ID;
    public int Chapter;
    public int Next;
    public string Scene;
    public string Quest;
    public string Instanceaward;
    public int Storycard;
    public int BatteTalk;
    public int UnBatteTalk;
    public int FirendTalk;
    public int EnemyTalk;
    public int IsFinal;
    /// <summary>
    /// 1Airi, 2Til, 3Zessica, 4鐵鏽黑, 5霾影赤, 6夜盲紅, 7Azusya, 8Hibana,
    /// 9Shiya, 10Sunaba, 11猩紅之王, 12Byakko, 13Yaksya, 14Vin
    /// </summary>
    public int Player;
    public int Ally01;//盟友類型 -1代表無盟友
    public int Ally02;//盟友類型 -1代表無盟友
    public string VersionID;
    public int KeyItemID; //關鍵道具
    public string BossEventType;    //(trigger or animation)
    public int BossEventID;

	/// <summary>
	/// 進入關卡的道具需求
	/// </summary>
	public int RequireItem;

	public int Story;
	/// <summary>
	/// 300 stays only when the table has no Reciprocal column. An empty cell in that column sets it
	/// to 0.
	/// </summary>
	public int Reciprocal = 300;

	public string DefaultItem;
	bool isInitDefaultItemList = true;
	List<MyGameItem> m_DefaultItemList = new List<MyGameItem>();    // 此關卡預設道具

	public static Dictionary<int, StageStaticData> s_StageMap = new Dictionary<int, StageStaticData>();

    public static void InitStaticData(string inDataText)
    {
        if (s_StageMap.Count > 0)
        {
            return;
        }
        MyDataTable csvTable = new MyDataTable(inDataText);
        StageStaticData[] arr = csvTable.CreateDataObjectByTable<StageStaticData>();
        foreach (StageStaticData item in arr)
        {
            s_StageMap.Add(item.ID, item);
        }
    }

	/// <summary>
	/// The format is "itemID:count" pairs joined by '#'. For example, "1001:2#1005:1" gives two
	/// entries. IDs not found in the item table are dropped, and because the list is cached, a read
	/// made before the item table loads keeps the shorter list.
	/// </summary>
	public List<MyGameItem> GetDefaultItemList
	{
		get
		{
			if (isInitDefaultItemList)
			{		// 清空
				m_DefaultItemList.Clear();

				if (DefaultItem == string.Empty)
				{
				}
				else
				{
					string[] allItemType = DefaultItem.Split('#');
					foreach (string str in allItemType)
					{
						string[] data = str.Split(':');
						// Each piece needs both an ID and a count, separated by ':'.
						int itemID = int.Parse(data[0]);
						int count = int.Parse(data[1]);
						if (GameItemStaticDate.s_GameItemMap.ContainsKey(itemID))
						{
							m_DefaultItemList.Add(new MyGameItem(itemID, count));
						}
					}
				}
				isInitDefaultItemList = false; // 讀取完畢後，鎖定改變
			}
			return m_DefaultItemList;
		}
	}
}
