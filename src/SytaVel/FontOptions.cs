/*
 * Per-language font and size, matched case-insensitively by TextLocalizer against the table
 * postfix.
 */
using UnityEngine;
using System;
namespace SytaVel {
[Serializable]
public class FontOptions
{
	public string language;
	public Font font;
	public float fontSize = 14f;
}
}
