/*
 * Loads quest rows from CSV text into s_TaskMap, keyed by ID, on the first call that finds the map
 * empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskStaticDate
{
    public int ID;
    public string Description;
    public string Require;
    public int Questtype;
    public string Award;
    public int Visiblewall = 0;
    public int Event = 0;

    public static Dictionary<int, TaskStaticDate> s_TaskMap = new Dictionary<int, TaskStaticDate>();

    public static void InitStaticData(string inDataText)
    {
        if (s_TaskMap.Count > 0)
        {
            return;
        }
        MyDataTable csvTable = new MyDataTable(inDataText);
        TaskStaticDate[] arr = csvTable.CreateDataObjectByTable<TaskStaticDate>();
        foreach (TaskStaticDate item in arr)
        {
            // A repeated ID is logged and skipped, and the first row with that ID is kept.
            if (s_TaskMap.ContainsKey(item.ID))
            {
                UnityEngine.Debug.Log("ID重複:" + item.ID);
            }
            else
            {
                s_TaskMap.Add(item.ID, item);
            }
        }
    }
}
