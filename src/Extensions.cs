using System;
using UnityEngine;

public static class Extensions
{
    /// <summary>
    /// 每個軸的差都在 tolerance 以內
    /// </summary>
    public static bool AlmostEquals(this Vector3 a, Vector3 b, float tolerance)
    {
        return Math.Abs(a.x - b.x) <= tolerance
            && Math.Abs(a.y - b.y) <= tolerance
            && Math.Abs(a.z - b.z) <= tolerance;
    }

    /// <summary>
    /// 字串轉列舉（不分大小寫），null、空字串或不是列舉裡的值時回傳 defaultValue
    /// </summary>
    public static T ToEnum<T>(this string value, T defaultValue) where T : struct
    {
        if (string.IsNullOrEmpty(value))
            return defaultValue;

        T result;
        if (Enum.TryParse<T>(value, true, out result) && Enum.IsDefined(typeof(T), result))
            return result;

        return defaultValue;
    }
}
