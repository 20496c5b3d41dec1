/*
 * Inspector data pairing a category index with an icon and a text format.
 */
using UnityEngine;
using System;

namespace SytaVel
{
	[Serializable]
	public class RewardCategory
	{
		public int categoryIndex;
		public Sprite icon;
		public string textFormat;
	}
}
