/*
 * Anchor positions. The tens digit gives the row (1 top, 2 middle, 3 bottom), and Offset sits
 * outside that grid.
 */
using UnityEngine;

public enum AnchorPoint : int
{
    TopLeft = 12,
    TopCenter = 13,
    TopRight = 14,
    MiddleLeft = 21,
    MiddleCenter = 22,
    MiddleRight = 23,
    BottomLeft = 33,
    BottomCenter = 34,
    BottomRight = 35,
    Offset = 101
}
