/*
 * Loads drama rows from CSV text into s_DramaMap, keyed by ID, on the first call that finds the
 * map empty.
 */
using System;
using System.Collections.Generic;

public class DramaStaticData
{
    public int ID;
    public string Character;
    public int Content;
    public float AddTime;
    public int Next;
    public int Type;
    public string Picture;
    public int Event;

    public static Dictionary<int, DramaStaticData> s_DramaMap = new Dictionary<int, DramaStaticData>();

    public static void InitStaticData(string inDataText)
    {
        if (s_DramaMap.Count > 0)
        {
            return;
        }
        MyDataTable csvTable = new MyDataTable(inDataText);
        DramaStaticData[] arr = csvTable.CreateDataObjectByTable<DramaStaticData>();
        foreach (DramaStaticData item in arr)
        {
            // A repeated ID is logged and the later row is dropped, so the first row with that ID
            // is kept instead of throwing.
            if (s_DramaMap.ContainsKey(item.ID))
            {
                UnityEngine.Debug.Log("ID重複:"+item.ID);
            }
            else
            {
                s_DramaMap.Add(item.ID, item);
            }
        }
    }


}
