/*
 * Turns a Transform's local z angle from its value at play start to TargetAngle the shorter way
 * round, and keeps the current x and y angles each frame.
 */
using UnityEngine;
using System.Collections;

public class RotateTo : GalvelioFlowAction
{
	public static readonly string KeyTargetAngle = "RttTTrgtngl";
	[System.NonSerialized] public float TargetAngle;
	public Transform TargetTransform;
	protected float _StartAngle;
	protected float _diffrence;



	protected override void _implUpdate () 
	{
		this._diffrence = GetDegreeDiffrence(_StartAngle, TargetAngle);
		
		Vector3 v = TargetTransform.localRotation.eulerAngles;
		TargetTransform.localRotation = Quaternion.Euler( v.x, v.y, _StartAngle + GalvelioActionCare.GetEaseFlow(_Flow, this.EaseMode) * _diffrence);
	}

	/// <summary>
	/// Normalizes both angles to 0..360 and returns the signed shorter turn. For example, start 350
	/// and target 10 give a direct 340 and a wrapped 10 + 10 = 20, so the result is +20. Swapping
	/// them gives -20, and a tie at 180 takes the direct way.
	/// </summary>
	protected float GetDegreeDiffrence(float startAngle, float targetAngle)
	{
		startAngle %= 360;

		// C# % keeps the sign, so -30 stays -30 and needs +360 to become 330.
		if(startAngle < 0f)
			startAngle += 360;
		
		targetAngle %= 360;
		
		if(targetAngle < 0f)
			targetAngle += 360;
		
		bool isPositive = startAngle > targetAngle;
		
		float forwardDiffrence = Mathf.Abs(startAngle - targetAngle);
		
		float backwardDiffrence = 0f;
		
		if(isPositive == false)
			backwardDiffrence = startAngle + Mathf.Abs(360 - targetAngle);
		else
			backwardDiffrence = targetAngle + Mathf.Abs(360 - startAngle);
		
		if(forwardDiffrence <= backwardDiffrence)
			return isPositive ? -forwardDiffrence : forwardDiffrence;
		
		return isPositive ? backwardDiffrence : -backwardDiffrence;
	}

	protected override void _implResetParams()
	{
		if(TargetTransform == null)
			TargetTransform = this.gameObject.transform;

		this._StartAngle = TargetTransform.localRotation.eulerAngles.z;
	}

	protected override void _implResetParams(Hashtable data)
	{
		if(TargetTransform == null)
			TargetTransform = this.gameObject.transform;
		
		this._StartAngle = TargetTransform.localRotation.eulerAngles.z;
		this.TargetAngle = (float)data[KeyTargetAngle];
	}

}
