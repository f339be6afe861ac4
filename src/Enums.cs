/*
 * Shared enums for difficulty, shade, block color, game mode, death cause and upcoming-block
 * refill.
 */
using UnityEngine;
public enum Difficulty
{
    EASY,
    MEDIUM,
    HARD,
    ADVANCED,
    MASTER
}

public enum Shade { LIGHT, NORMAL, DARK}

public enum BlockColorName
{
    RED,GREEN,BLUE,PURPLE,YELLOW,ORANGE,BROWN,BORD_BLOCK
}
public enum GameMode
{
    /// <summary>
    /// Values are explicit, so an int cast yields these numbers, not declaration order.
    /// </summary>
    classic = -1,
    borders = 2,
    plus = 1,
    hexa = 3,
    bomb = 4,
    timer = 5
}

public enum DeathReason
{
    NoSpace,
    BombExplosion,
    NoTime
}

public enum UpcomingBlockFillMode
{
    AddNewOnAllEmpty,
    AddNewOnAnyUse
}
