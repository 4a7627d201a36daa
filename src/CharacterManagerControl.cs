using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 關卡內的角色：目前操控的主角、Moon、隊伍換人。
/// </summary>
public class CharacterManagerControl : MonoBehaviour
{
    public enum CharacterTag
    {
        Saltoo,
        Airi,
        Moon,
    }

    public MyCharacter player;  // 目前操控的主角
    public MyCharacter Moon;

    /// <summary>
    /// 換主角：isNext 為 true 換成隊伍中的下一位，false 換成上一位。隊伍只有一人時不換。
    /// </summary>
    public void OnChangeMainCharacter(bool isNext)
    {
        List<MyCharacter> team = new List<MyCharacter>();
        foreach (MyCharacter ch in gameObject.GetComponentsInChildren<MyCharacter>(true))
        {
            if (ch == player || ch.m_IsInTeam)
            {
                team.Add(ch);
            }
        }
        if (Moon != null && Moon.m_IsInTeam && !team.Contains(Moon))
        {
            team.Add(Moon);
        }
        if (player != null && !team.Contains(player))
        {
            team.Insert(0, player);
        }
        if (team.Count < 2)
        {
            return;
        }

        int index = team.IndexOf(player) + (isNext ? 1 : -1);
        player = team[(index + team.Count) % team.Count];
        MyGameTools.ShowLog("換主角: " + player.m_chTag);
    }
}
