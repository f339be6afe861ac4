/*
 * Declares two enums: navigation mode (auto or manual) and resolution mode options.
 */
using UnityEngine.UI.Extensions.Tweens;
namespace UnityEngine.UI.Extensions
{
    public enum NavigationMode
    {
        Auto,
        Manual

    }

    public enum ResolutionMode
    {

        None,
        PerSegment,
        PerLine

    }
}
