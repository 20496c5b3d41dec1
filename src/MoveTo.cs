/*
 * Moves a Transform's local position from where it is at play start toward Destination, adding the
 * eased progress times the remaining offset to the start.
 */
using UnityEngine;
using System.Collections;

public class MoveTo : GalvelioFlowAction
{
	public static readonly string KeyDestination = "MvTDstntn";

	[System.NonSerialized] public Vector3 Destination;
	public Transform TargetTransform;

	protected Vector3 _StartLocalPos;



	protected override void _implUpdate()
	{
		TargetTransform.localPosition = this._StartLocalPos + GalvelioActionCare.GetEaseFlow(this._Flow, this.EaseMode) * (Destination - this._StartLocalPos);
	}


	protected override void _implResetParams()
	{
		if(TargetTransform == null)
			TargetTransform = this.gameObject.transform;
		
		this._StartLocalPos = TargetTransform.localPosition;
	}

	protected override void _implResetParams(Hashtable data)
	{
		if(TargetTransform == null)
			TargetTransform = this.gameObject.transform;
		
		this._StartLocalPos = TargetTransform.localPosition;
		// The table value must be a boxed Vector3.
		this.Destination = (Vector3)data[KeyDestination];
	}



}
