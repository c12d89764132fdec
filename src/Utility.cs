using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tiện ích chung
/// </summary>
public static class Utility
{
    public static void ShowDebugLog(string text)
    {
        Debug.Log(text);
    }

    /// <summary>
    /// Đặt font của game cho mọi Text trong object
    /// </summary>
    public static void ChangeFontInObject(GameObject go)
    {
        foreach (Text text in go.GetComponentsInChildren<Text>(true))
        {
            text.font = Singleton<GameManager>.Instance.font;
        }
    }

    public static class Input
    {
        public static bool IsEmail(string text)
        {
            return Regex.IsMatch(text, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }
    }
}
