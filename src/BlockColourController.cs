/*
 * Maps a game mode and a shade to a block colour, using colour lists set in the Inspector and
 * reached through a scene-wide singleton. Each shaded list is read at index 0 for LIGHT, 1 for
 * NORMAL and 2 for DARK. Classic and plus share the squares list, and borders reads only its first
 * entry. Any mode or shade the switch does not match yields white.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlockColourController : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; callers reach the colour lists through it.
    /// </summary>
    public static BlockColourController instance;

    public List<Color> SquaresColours;
    public List<Color> BordersColours;
    public List<Color> HexaColours;
    public List<Color> BombsColours;
    public List<Color> TimedColours;

    private void Awake()
    {
        // Later copies destroy their whole GameObject, so only the first controller stays
        // registered.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The shaded lists need at least three entries, or indexing throws
    /// ArgumentOutOfRangeException; for example hexa with DARK reads HexaColours[2].
    /// </summary>
    public Color GetBlockColour(GameMode _mode, Shade _shade)
    {
        switch (_mode)
        {
            case GameMode.classic:
                if (_shade == Shade.LIGHT)
                {
                    return SquaresColours[0];
                }
                if (_shade == Shade.NORMAL)
                {
                    return SquaresColours[1];
                }
                if (_shade == Shade.DARK)
                {
                    return SquaresColours[2];
                }

                // A shade other than the three checked falls out of the switch to the white
                // fallback at the end.
                break;
            case GameMode.plus:

                if (_shade == Shade.LIGHT)
                {
                    return SquaresColours[0];
                }
                if (_shade == Shade.NORMAL)
                {
                    return SquaresColours[1];
                }
                if (_shade == Shade.DARK)
                {
                    return SquaresColours[2];
                }

                break;
            case GameMode.borders:
                // Borders ignores the shade, so every shade gives the same colour.
                return BordersColours[0];

            case GameMode.hexa:

                if (_shade == Shade.LIGHT)
                {
                    return HexaColours[0];
                }
                if (_shade == Shade.NORMAL)
                {
                    return HexaColours[1];
                }
                if (_shade == Shade.DARK)
                {
                    return HexaColours[2];
                }
                break;
            case GameMode.bomb:
                if (_shade == Shade.LIGHT)
                {
                    return BombsColours[0];
                }
                if (_shade == Shade.NORMAL)
                {
                    return BombsColours[1];
                }
                if (_shade == Shade.DARK)
                {
                    return BombsColours[2];
                }
                break;
            case GameMode.timer:
                if (_shade == Shade.LIGHT)
                {
                    return TimedColours[0];
                }
                if (_shade == Shade.NORMAL)
                {
                    return TimedColours[1];
                }
                if (_shade == Shade.DARK)
                {
                    return TimedColours[2];
                }
                break;
            default:
                return Color.white;
        }

        return Color.white;
    }
}
