using UnityEngine;
/// <summary>
/// interface represeting an outsourced triangulator
/// </summary>
public interface IRageTriangulator
{
    int[] Triangulate(Vector2[] verts);
}
