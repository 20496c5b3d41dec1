/*
 * Gun variant that adds two hand renderers, one back and one forward.
 */
using UnityEngine;

public class JohnnyGun : Gun
{
    public Renderer handBack;
    public Renderer handForward;
}
