/*
 * Describes one skill row loaded from CSV into s_SkillMap, along with a constructor for building
 * skills by hand in the editor. Helper properties read the integer columns as flags and match the
 * Animation name to an animType value. GetSkillTrigger turns the '#'-separated SkillTrigger text
 * into a SkillTriggerPack that holds the trigger kind and its two numbers.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillStaticData
{
    /// <summary>
    /// These are the trigger kinds that GetSkillTrigger returns.
    /// </summary>
    public enum SkillTriggerType
    {
        common, hitCount, attackerHalfHp, deffenderHalfHp, afterSkill, spEvent
    }

    public int ID;
    public int SkillNameID;
    public string SkillName;
    public string SkillPicture;
    public string Animation;
    public string SkillEffect;
    public string FX;
    public string SkillDescription;
    public float CD;
    public int Repulse; //0: 碰撞FX不移動, 1: 碰撞FX會移動
    public float Force;
    public int Collision; //是否有碰撞, 0: 沒有, 1: 有

    public float SkillDamage;

    public float SkillDamage2;
    public int SkillType;   // 技能類型
    public int BuffEffect;  // BUFF類型 0:無
    public float BuffTime;  // BUFF持續時間
    public float ChangeValue;   // BUFF改變值
    public float ChangePercent;// BUFF改變百分比
    public float Chance;
    public int ValidType;   // 技能有效觸發體類型
    public float MoveSpeed;
    public float Distance;  //有效距離
    public float Radius;    //技能攻擊半徑
    public float Angle;
    public int Area;    //判定發動範圍 -1:後面 0:前後 1:左右 2:全部
    public int SkillTarget; //判定傷害目標 0玩家 1NPC 2全部
    public float ValidTime; //技能傷害週期
    public int ValidCount;  //技能傷害次數
    public int CostPower;   // 施放技能扣除值
    public string SkillTrigger;
    public int Priority;    //是否優先發動
    public int LimitCount;  //至少這個連擊數以上才能出這招
    public float HurtAnimation;    //受到攻擊動畫播放時間

    /// <summary>
    /// SkillAnimation searches only these attack and skill animations.
    /// </summary>
    animType[] m_skillAnimList = {animType.Attack01, animType.Attack02, animType.Skill01,
        animType.Skill02,animType.Skill03, animType.Skill04, animType.Skill05};
    /// <summary>
    /// GetAnimationID searches this wider list, which also holds the idle, hurt and death
    /// animations.
    /// </summary>
    animType[] m_allAnimList = { animType.Idle, animType.Attack01, animType.Attack02, animType.Hurt,
        animType.Skill01,animType.Skill02,animType.Skill03, animType.Skill04, animType.Skill05,
        animType.Injure, animType.Die};


    public static Dictionary<int, SkillStaticData> s_SkillMap = new Dictionary<int, SkillStaticData>();

    /// <summary>
    /// MyDataTable needs a parameterless constructor because of its new() constraint.
    /// </summary>
    public SkillStaticData() { }

    //使用於編輯器，編寫時可用簡易編譯方式
    public SkillStaticData(int id, string name, string anim, string effect, float cd, int repulse, float force,
        float dmg, float dmg2, int type, int target, int vType, float vTime, int vCount,
        float dist, float r, float angle, int range, int cost, int bType = 0, float bTrigger = 0, float bTime = 0,
        float bValue = 0, float bPct = 0, float cTime = 0, string cAnim = "", string cEffect = "")
    {
        ID = id;
        SkillName = name;
        Animation = anim;
        SkillEffect = effect;
        CD = cd;
        Repulse = repulse;
        Force = force;
        SkillDamage = dmg;
        SkillDamage2 = dmg2;
        SkillType = type;
        SkillTarget = target;
        ValidType = vType;
        ValidTime = vTime;
        ValidCount = vCount;
        Distance = dist;
        Radius = r;
        Angle = angle;
        Area = range;
        CostPower = cost;

        BuffEffect = bType;
        // The buff trigger argument is stored in Chance.
        Chance = bTrigger;
        BuffTime = bTime;
        ChangeValue = bValue;
        ChangePercent = bPct;
    }

    public static void InitStaticData(string inDataText)
    {
        if (s_SkillMap.Count > 0)
        {
            return;
        }
        MyDataTable csvTable = new MyDataTable(inDataText);
        SkillStaticData[] arr = csvTable.CreateDataObjectByTable<SkillStaticData>();
        foreach (SkillStaticData item in arr)
        {
            // Add throws if two rows share an ID.
            s_SkillMap.Add(item.ID, item);
        }
    }

    public bool IsAreaSkill
    {
        get
        {
            // Only 2 counts as an area skill. The other Area values keep it false.
            return Area == 2;
        }
    }

    public bool IsRepulse
    {
        get
        {
            return Repulse == 1;
        }
    }

    public bool IsCollision
    {
        get
        {
            return Collision== 1;
        }
    }

    /// <summary>
    /// Matches Animation exactly to an enum name. "Skill03" gives Skill03, while "Hurt", an unknown
    /// name, or a different case gives Idle.
    /// </summary>
    public animType SkillAnimation
    {
        get
        {
            foreach (animType item in m_skillAnimList)
            {
                if (Animation == item.ToString())
                {
                    return item;
                }
            }
            return animType.Idle;
        }
    }

    animType GetAnimationID(string animName)
    {
        foreach (animType item in m_allAnimList)
        {
            if (animName == item.ToString())
            {
                return item;
            }
        }
        return animType.Idle;
    }

    /// <summary>
    /// The text format is "type#data1#data2". "4#10#3" gives hitCount with keyID 10 and count 3.
    /// "3#2001" gives afterSkill with keyID 2001 and count 0. Empty text, "0", and unknown types
    /// give common.
    /// </summary>
    public SkillTriggerPack GetSkillTrigger()
    {
        if (SkillTrigger == string.Empty || SkillTrigger == "0")
        {
            return new SkillTriggerPack(SkillTriggerType.common);
        }
        string[] str =SkillTrigger.Split('#');
        int intType = int.Parse(str[0]);
        // A missing part becomes 0. A part that is not a number makes int.Parse throw.
        int intData1 = str.Length <= 1 ? 0 : int.Parse(str[1]);
        int intData2 = str.Length <= 2 ? 0 : int.Parse(str[2]);

        if (intType == 4)
        {
            return new SkillTriggerPack(SkillTriggerType.hitCount, intData1, intData2);
        }
        else if (intType == 1)
        {
            return new SkillTriggerPack(SkillTriggerType.attackerHalfHp, intData1, intData2);
        }
        else if (intType == 2)
        {
            return new SkillTriggerPack(SkillTriggerType.deffenderHalfHp, intData1, intData2);
        }
        else if (intType == 3)
        {
            return new SkillTriggerPack(SkillTriggerType.afterSkill, intData1, intData2);
        }
        else if (intType == 5)
        {
            // Types 5 and 6 ignore the data parts and use fixed key IDs.
            return new SkillTriggerPack(SkillTriggerType.spEvent, 9999001, 0);
        }
        else if (intType == 6)
        {
            return new SkillTriggerPack(SkillTriggerType.spEvent, 9999002, 0);
        }
        return new SkillTriggerPack(SkillTriggerType.common);
    }

    /// <summary>
    /// The data from one parsed trigger: its kind, a key ID and a count, which default to 0.
    /// </summary>
    public struct SkillTriggerPack
    {
        public SkillTriggerType type;
        public int keyID;
        public int count;

        public SkillTriggerPack(SkillTriggerType t, int id = 0, int value = 0)
        {
            type = t;
            keyID = id;
            count = value;
        }
    }
}
