/// <summary>
/// 關卡內的遊戲物件（怪物等）。
/// </summary>
public interface IMyGameObject
{
}
