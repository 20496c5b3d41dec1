using UnityEngine;

/// <summary>
/// Possible Morphing states
/// 
/// Strech (original),
/// RepeatX is when uv repeats horizontally,
/// RepeatY is when uv repeats vertically,
/// MirrorX is when uv mirrored horizontally,
/// MirrorY is when uv mirrored vertically,
/// RepeatBoth is when uv repeats both ways,
/// MirrorBoth is when uv mirrored both ways
/// </summary>
public enum UVRepeatMode
{
    Strech,     // the texture will be streched according to the morph
    RepeatX,    // the texture will be repeated horizontally
    RepeatY,    // the texture will be repeated vertically
    MirrorX,    // the texture will be mirrored horizontally
    MirrorY,    // the texture will be mirrored vertically
    RepeatBoth, // the texture will be repeated vertically and horizontally
    MirrorBoth  // the texture will be horizontally and vertically mirrored
}
