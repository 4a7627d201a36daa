/*
 * Loads rows of up to three string values into s_valueMap, keyed by a string ID, on the first call
 * that finds the map empty. A repeated ID makes Add throw.
 */
using UnityEngine;
using System.Collections.Generic;


public class ValueStaticData
{
    public string ID;

	public string value01;

	public string value02;

	public string value03;

	public static Dictionary<string, ValueStaticData> s_valueMap = new Dictionary<string, ValueStaticData>();

	public static void InitStaticData(string inDataText)
	{
		if (s_valueMap.Count > 0)
		{
			return;
		}
		MyDataTable csvTable = new MyDataTable(inDataText);
		ValueStaticData[] arr = csvTable.CreateDataObjectByTable<ValueStaticData>();
		foreach (ValueStaticData item in arr)
		{
			s_valueMap.Add(item.ID, item);
		}
	}
}
