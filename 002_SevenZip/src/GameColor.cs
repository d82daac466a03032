/*
 * Names Unity colors as static fields shared by all callers; they are not readonly, so an
 * assignment changes the color everywhere it is read.
 */
using UnityEngine;

public class GameColor
{
    public static Color Red = Color.red;

    public static Color White = Color.white;

    public static Color Black = Color.black;

    public static Color Blue = Color.blue;

    public static Color Yellow = Color.yellow;

    public static Color Cyan = Color.cyan;

    public static Color Clear = Color.clear;

    public static Color Magenta = Color.magenta;

    /// <summary>
    /// The three-argument constructor leaves alpha at 1.
    /// </summary>
    public static Color TextColor = new Color(1, 0.8f, 0.4f);
}
