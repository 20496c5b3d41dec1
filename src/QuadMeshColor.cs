using UnityEngine;
/// <summary>
/// the coloring types
/// 
/// Solid is when the whole quad is a single color
/// GradientVertical and GradientHorizontal are when the quas will be gradient
/// Individual is when each vertex on the quad has a unique color
/// </summary>
public enum QuadMeshColor
{
    Solid, 
    GradientVertical,
    GradientHorizontal,
    Individual
}
