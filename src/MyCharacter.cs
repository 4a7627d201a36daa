/*
 * Holds a level character's tag and a team flag that OnJoinTeam sets and nothing here clears.
 */
using UnityEngine;

/// <summary>
/// 關卡內的角色。
/// </summary>
public class MyCharacter : MonoBehaviour
{
    public CharacterManagerControl.CharacterTag m_chTag;
    public bool m_IsInTeam;     // 是否為隊伍成員

    // 加入隊伍
    public void OnJoinTeam()
    {
        m_IsInTeam = true;
    }
}
