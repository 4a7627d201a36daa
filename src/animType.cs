/// <summary>
/// 角色動作（名稱與技能表的 Animation 欄位相同）
/// </summary>
public enum animType
{
    Idle,
    Attack01,
    Attack02,
    Hurt,
    Skill01,
    Skill02,
    Skill03,
    Skill04,
    Skill05,
    Injure,
    Die,
}
