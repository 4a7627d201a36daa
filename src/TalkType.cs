/// <summary>
/// 對話種類
/// </summary>
public enum TalkType
{
    StoryCard,  // 章節開頭的劇情卡
}
