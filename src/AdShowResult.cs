using UnityEngine;

/// <summary>
/// Outcome of an ad display; CancelledByUser is kept separate from Failed.
/// </summary>
public enum AdShowResult
{
	Showed,
	Installed,
	Failed,
	CancelledByUser
}
