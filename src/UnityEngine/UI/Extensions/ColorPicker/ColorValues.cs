/*
 * Enum naming RGBA channels and hue, saturation and value components.
 */
using UnityEngine;

namespace UnityEngine.UI.Extensions.ColorPicker
{
    public enum ColorValues
    {
        R,
        G,
        B,
        A,
        Hue,
        Saturation,
        Value
    }
}
