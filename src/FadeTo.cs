/*
 * Fades a SpriteRenderer's alpha from the value it has when play starts to TargetAlpha, following
 * the base class's eased progress, and keeps the renderer's current red, green and blue each
 * frame.
 */
using UnityEngine;
using System.Collections;

public class FadeTo : GalvelioFlowAction
{
	public static readonly string KeyDestination = "TargetFade";

	[System.NonSerialized] public float TargetAlpha;
	public SpriteRenderer TargetMesh;
	protected float _StartAlpha;



	protected override void _implUpdate()
	{
		TargetMesh.color = new Color(
			TargetMesh.color.r,
			TargetMesh.color.g,
			TargetMesh.color.b,
			_StartAlpha + GalvelioActionCare.GetEaseFlow(_Flow, this.EaseMode) * (TargetAlpha - _StartAlpha));
	}

	protected override void _implResetParams()
	{
		if(TargetMesh == null)
			TargetMesh = this.gameObject.GetComponent<SpriteRenderer>();

		this._StartAlpha = TargetMesh.color.a;
	}

	protected override void _implResetParams(Hashtable data)
	{
		if(TargetMesh == null)
			TargetMesh = this.gameObject.GetComponent<SpriteRenderer>();

		this._StartAlpha = TargetMesh.color.a;
		// The table value must be a boxed float, because a boxed int or double fails this unboxing
		// cast.
		this.TargetAlpha = (float)data[KeyDestination];
	}




}
