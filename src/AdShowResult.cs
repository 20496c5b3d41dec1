/*
 * Ad show outcomes. Completed and Showed share the value 0, and Installed is 1.
 */
using UnityEngine;

public enum AdShowResult
{
	Showed,
	Completed = Showed,
	Installed,
	Failed,
	CancelledByUser
}
