/*
 * Tints a SpriteRenderer from its color at play start to TargetColor by the eased progress, using
 * Color.Lerp, which clamps its factor to 0..1.
 */
using UnityEngine;
using System.Collections;

public class MeshColorTo : GalvelioFlowAction 
{
	public static readonly string KeyDestination = "TargetColor";

	[System.NonSerialized] public Color TargetColor;
	public SpriteRenderer TargetMesh;
	protected Color _StartColor;


	protected override void _implUpdate()
	{
		TargetMesh.color = Color.Lerp( this._StartColor, this.TargetColor, GalvelioActionCare.GetEaseFlow(_Flow, this.EaseMode) );
	}

	protected override void _implResetParams()
	{
		if(TargetMesh == null)
			TargetMesh = this.gameObject.GetComponent<SpriteRenderer>();
		
		this._StartColor = TargetMesh.color;
	}

	protected override void _implResetParams(Hashtable data)
	{
		if(TargetMesh == null)
			TargetMesh = this.gameObject.GetComponent<SpriteRenderer>();
		
		this._StartColor = TargetMesh.color;
		// The table value must be a boxed Color stored under the TargetColor key.
		this.TargetColor = (Color)data[KeyDestination];
	}




}
