using System.Globalization;
using UnityEngine;

public static class Utils
{
    /// <summary>
    /// Reads "RRGGBB" or "RRGGBBAA", with or without a leading '#'.
    /// </summary>
    public static Color HexToColor(string hex)
    {
        hex = hex.Trim().TrimStart('#');
        float r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber) / 255f;
        float g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber) / 255f;
        float b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber) / 255f;
        float a = hex.Length >= 8 ? byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber) / 255f : 1f;
        return new Color(r, g, b, a);
    }

    /// <summary>
    /// The object's own T, else that of the nearest parent; null when none has one.
    /// </summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T component = t.gameObject.GetComponent<T>();
            if (component != null)
                return component;
        }
        return null;
    }

    public static void DebugLog(GameObject go, string message)
    {
        Debug.Log(go.name + ": " + message, go);
    }
}
