/*
 * Colours a UI Text from a two-entry list, index 0 for the dark theme and 1 for the light. It
 * follows ThemeManager's change event while enabled and applies the current theme at once on
 * enable. With fewer than two colours the text is left unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ThemeTextHandler : MonoBehaviour
{
    public List<Color> ThemeColors;

    private Text text;

    private void Awake()
    {
        text = GetComponent<Text>();
    }

    private void OnEnable() {
        ThemeManager.OnThemeChangedEvent += OnThemeChangedEvent;
        OnThemeChangedEvent(ThemeManager.instance.isDarkTheme);
    }

    private void OnDisable() {
        ThemeManager.OnThemeChangedEvent -= OnThemeChangedEvent;
    }

    private void OnThemeChangedEvent(bool isDarkTheme) {
        if (text != null && ThemeColors.Count >= 2) {
            text.color = isDarkTheme ? ThemeColors[0] : ThemeColors[1];
        }
    }

}
