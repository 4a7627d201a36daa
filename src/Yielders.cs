/*
 * Caches one WaitForSeconds per distinct duration so coroutines can yield the same instance again.
 * Keys are exact floats, so 0.5f and 0.50001f make separate entries.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 重複使用 WaitForSeconds，避免每次 new
/// </summary>
public static class Yielders
{
    static Dictionary<float, WaitForSeconds> s_TimeInterval = new Dictionary<float, WaitForSeconds>();

    public static WaitForSeconds GetWaitForSeconds(float seconds)
    {
        WaitForSeconds wait;
        if (!s_TimeInterval.TryGetValue(seconds, out wait))
        {
            wait = new WaitForSeconds(seconds);
            s_TimeInterval.Add(seconds, wait);
        }
        return wait;
    }
}
