/// <summary>
/// 關卡ID
/// </summary>
public enum MyStageType
{
    None = 0,
    Stage120002 = 120002,
    Stage120003 = 120003,
    Stage120004 = 120004,
}
