/*
 * Keeps the inventory as a map from item ID to one stacked MyGameItem. AddGameItem applies the
 * static item rules before stacking. UseGameItem subtracts and drops entries that reach zero.
 * SortGameItem rebuilds the map in ID order.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 一種道具與它的數量
/// </summary>
public class MyGameItem
{
	public int itemID;
	public int itemNumber;

	public MyGameItem(int id, int number)
	{
		itemID = id;
		itemNumber = number;
	}
}

/// <summary>
/// 道具背包：道具ID → 道具（同一種道具疊在同一筆）
/// </summary>
public class MyGameItemManager
{
	public Dictionary<int, MyGameItem> MyGameItemBag = new Dictionary<int, MyGameItem>();

	/// <summary>
	/// 取得道具。isUseRule 時套用道具自己的規則：Trash 不保留，Auto 取得就使用（也不保留）。
	/// 購買的章節傳 false，直接放進背包。
	/// </summary>
	public void AddGameItem(int id, int count, bool isUseRule = true)
	{
		// Zero or negative counts are ignored, so this method cannot subtract.
		if (count <= 0)
			return;

		// An item with no static data entry skips the rules and goes straight into the bag.
		if (isUseRule && GameItemStaticDate.s_GameItemMap.ContainsKey(id))
		{
			GameItemStaticDate data = GameItemStaticDate.s_GameItemMap[id];
			if (data.IsTrash)
			{
				MyGameTools.ShowLog("丟棄道具: " + id + " x" + count);
				return;
			}
			if (data.IsUseWhenGet)
			{
				MyGameTools.ShowLog("立即使用道具: " + id + " x" + count);
				return;
			}
		}

		MyGameItem item;
		if (MyGameItemBag.TryGetValue(id, out item))
		{
			// Existing entries are changed in place: holding 3 of ID 5 and adding 2 leaves one
			// entry of 5.
			item.itemNumber += count;
		}
		else
		{
			MyGameItemBag.Add(id, new MyGameItem(id, count));
		}
	}

	/// <summary>
	/// 使用(扣掉)道具，數量到 0 就從背包移除
	/// </summary>
	public void UseGameItem(int id, int count)
	{
		MyGameItem item;
		if (!MyGameItemBag.TryGetValue(id, out item))
			return;

		// Using more than is held removes the entry instead of going negative: with 3 held, using
		// 5 removes the item.
		item.itemNumber -= count;
		if (item.itemNumber <= 0)
		{
			MyGameItemBag.Remove(id);
		}
	}

	/// <summary>
	/// 依道具ID整理背包（同一個 Dictionary，清空後依序放回）
	/// </summary>
	public void SortGameItem()
	{
		// ToList copies the entries before Clear, so the bag can be emptied and refilled while the
		// copy is walked.
		List<MyGameItem> sorted = MyGameItemBag.Values.OrderBy(item => item.itemID).ToList();
		MyGameItemBag.Clear();
		foreach (MyGameItem item in sorted)
		{
			MyGameItemBag.Add(item.itemID, item);
		}
	}
}
