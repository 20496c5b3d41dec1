/*
 * Scales a Transform's local scale from its value at play start toward TargetScale by the eased
 * progress, using this object's transform when none is assigned.
 */
using UnityEngine;
using System.Collections;

public class ScaleTo : GalvelioFlowAction
{


	public static readonly string KeyMeshScale = "SclMshTMshscl";

	[System.NonSerialized] public Vector3 TargetScale;
	public Transform TargetMesh;
	protected Vector3 _StartScale;



	protected override void _implUpdate()
	{
		this.TargetMesh.localScale = this._StartScale + GalvelioActionCare.GetEaseFlow(_Flow, this.EaseMode) * (TargetScale - this._StartScale);
	}

	protected override void _implResetParams()
	{
		if(TargetMesh == null)
			TargetMesh = this.transform;

		this._StartScale = this.TargetMesh.localScale;
	}

	protected override void _implResetParams(Hashtable data)
	{
		if(TargetMesh == null)
			TargetMesh = this.transform;
		
		this._StartScale = this.TargetMesh.localScale;
		// The stored value must be a boxed Vector2 under KeyMeshScale, because any other boxed
		// type fails the unboxing.
		this.TargetScale = (Vector2)data[KeyMeshScale];
	}




}
