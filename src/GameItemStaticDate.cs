/*
 * Loads item definitions from CSV text into the shared s_GameItemMap, keyed by ID, on the first
 * call that finds the map empty. The two bool properties turn the 0/1 integer columns into flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameItemStaticDate
{
    public int ID;
    public string ItemName;
    public string ItemPicture;
    public string ItemDescription;
    public int CharacterType;   // 1:荒痕之傀異 2:聖貌之火光 3:對應角色替換 4:通用
    public int ItemType;
    public int EquipmentPart; // 0無 1刀 2銃
    public int ItemStack;
    public float ChangeValue;

    /// <summary>
    /// 關卡掉率 0~100%
    /// </summary>
    public int DropChance;
    public string VersionID;

    /// <summary>
    /// 是否為垃圾道具
    /// </summary>
    public int Trash;

    /// <summary>
    /// 獲得時即使用(特殊道具用)
    /// </summary>
    public int Auto;

    /// <summary>
    /// 道具屬性
    /// </summary>
    public int ItemProperty;

    public static Dictionary<int, GameItemStaticDate> s_GameItemMap = new Dictionary<int, GameItemStaticDate>();

    public static void InitStaticData(string inDataText)
    {
        if (s_GameItemMap.Count > 0)
        {
            return;
        }
        MyDataTable csvTable = new MyDataTable(inDataText);
        GameItemStaticDate[] arr = csvTable.CreateDataObjectByTable<GameItemStaticDate>();
        foreach (GameItemStaticDate item in arr)
        {
            // Add throws if two rows share an ID, which stops loading partway through the table.
            s_GameItemMap.Add(item.ID, item);
        }
    }

    /// <summary>
    /// 是否要立即使用
    /// </summary>
    public bool IsUseWhenGet
    {
        get
        {
            // Only the value 1 counts as true. An empty cell becomes 0, and any other number gives
            // false.
            return Auto == 1;
        }
    }

    /// <summary>
    /// 是否為要立即丟棄的道具
    /// </summary>
    public bool IsTrash
    {
        get
        {
            // As with Auto, only 1 marks the item as trash.
            return Trash == 1;
        }
    }
}
