/*
 * Internal easing choices: linear, or cubic at the start, the end, or both ends.
 */
using UnityEngine;

internal enum EaseMode
{
    Linear,
    CubicIn,
    CubicOut,
    CubicInOut
}
