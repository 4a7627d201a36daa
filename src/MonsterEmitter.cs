using UnityEngine;

/// <summary>
/// 怪物產生點；載入關卡時由 SceneManagerControl 逐一 Init。
/// </summary>
public class MonsterEmitter : MonoBehaviour
{
    public bool IsInit { get; private set; }

    public void Init()
    {
        IsInit = true;
    }
}
