/*
 * The same seven tags and numbers, declared in the TapsellSimpleJSON namespace.
 */
using UnityEngine;
using System;

namespace TapsellSimpleJSON {
	public enum JSONBinaryTag
	{
		Array = 1,
		Class = 2,
		Value = 3,
		IntValue = 4,
		DoubleValue = 5,
		BoolValue = 6,
		FloatValue = 7,
	}
}
