/*
 * Declares two enums: move and rotate directions plus hold-click, and items.
 */
using UnityEngine;

public enum MoveType
{
    left,
    right,
    up,
    down,
    rotateRight,
    rotateLeft,
    holdClick
}

public enum ItemType
{
    硬币,
    发夹,
    蜡笔,
    尺子,
    笔记本
}
