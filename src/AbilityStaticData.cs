/*
 * Holds one character's ability row, parsed from CSV text by MyDataTable and stored in the static
 * s_AbilityMap under its ID. InitStaticData fills the map on the first call that finds it empty
 * and returns early after that. The two list properties turn '#'-separated skill ID strings into
 * int lists when they are first read, and they return the same cached list from then on.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbilityStaticData
{
    public int ID;
    public string Name; //角色名稱
    public string ModPath;
    public string Mod;
    public string Skilllist; // 角色技能集
    public int PhysicalAttack; // 物攻
    public int PhysicalDefend; // 物防
    public int MagicAttack; // 魔攻
    public int MagicDefend; // 魔防
    public int HP; // HP
    public float HitRate; // 命中率
    public float DuckRate; // 閃避率
    public float CriticalRate; // 暴擊率
    public float DamageBouns; // 傷害加成
    public float IdleTime; // 休息時間
    public string Item;
    public string Chance;
    public string EmergeFX;
    public int NormalAttack; // 普攻ID
    public string Default;

    // 技能清單解析
    private bool isInitSkillList = true;
    private List<int> m_SkillList = new List<int>();

    // 預設技能清單解析
    private bool isInitDefaultSkillList = true;
    private List<int> m_DefaultSkillList = new List<int>();

    /// <summary>
    /// Shared by every instance and filled only by InitStaticData.
    /// </summary>
    public static Dictionary<int, AbilityStaticData> s_AbilityMap = new Dictionary<int, AbilityStaticData>();

    public static void InitStaticData(string inDataText)
    {
        if (s_AbilityMap.Count > 0)
        {
            return;
        }
        MyDataTable csvTable = new MyDataTable(inDataText);
        AbilityStaticData[] arr = csvTable.CreateDataObjectByTable<AbilityStaticData>();
        foreach (AbilityStaticData item in arr)
        {
            // Dictionary.Add throws on a repeated ID, so each table row must have its own ID.
            s_AbilityMap.Add(item.ID, item);
        }
    }

    public List<int> GetSkillList
    {
        get
        {
            if (isInitSkillList)
            {
                // 清空
                m_SkillList.Clear();

                // A missing value, or a plain "0", means the character has no skills, and the
                // cached list stays empty.
                if (string.IsNullOrEmpty(Skilllist) || Skilllist == "0")
                {
                }
                else
                {
                    // For example, "101#102#105" becomes [101, 102, 105]. Any piece that is not a
                    // number makes int.Parse throw.
                    string[] allSkills = Skilllist.Split('#');
                    foreach (string item in allSkills)
                    {
                        m_SkillList.Add(int.Parse(item));
                    }
                }

                isInitSkillList = false; // 讀取完畢後，鎖定改變
            }
            return m_SkillList;
        }
    }

    public List<int> GetDefaultSkillList
    {
        get
        {
            if (isInitDefaultSkillList)
            {
                // 清空
                m_DefaultSkillList.Clear();

                // Only an exactly empty string means no defaults here. "0" is parsed as skill ID
                // 0, which GetSkillList would treat as no skills.
                if (Default == string.Empty)
                {
                }
                else
                {
                    string[] allSkills = Default.Split('#');
                    foreach (string item in allSkills)
                    {
                        m_DefaultSkillList.Add(int.Parse(item));
                    }
                }

                isInitDefaultSkillList = false; // 讀取完畢後，鎖定改變
            }
            return m_DefaultSkillList;
        }
    }
}
