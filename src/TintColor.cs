/*
 * A serialisable name with main and secondary colours, plus three shared presets set up once when
 * the class is first used: two built from hex text through Utils.HexToColor and one all magenta.
 */
using System;
using UnityEngine;

/// <summary>
/// A named pair of character colours.
/// </summary>
[Serializable]
public class TintColor
{
    public string name;
    public Color mainColor;
    public Color secondaryColor;

    public static TintColor DefaultMaleTint = new TintColor { name = "DefaultMale", mainColor = Utils.HexToColor("6B8EBF"), secondaryColor = Utils.HexToColor("2F3E55") };
    public static TintColor DefaultFemaleTint = new TintColor { name = "DefaultFemale", mainColor = Utils.HexToColor("C97BA0"), secondaryColor = Utils.HexToColor("5A2E44") };
    public static TintColor Magenta = new TintColor { name = "Magenta", mainColor = new Color(1, 0, 1), secondaryColor = new Color(1, 0, 1) };
}
