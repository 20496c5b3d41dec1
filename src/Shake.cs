/*
 * A flow action that holds shake settings as inspector fields; its per-frame and reset hooks
 * contain no steps.
 */
using UnityEngine;
using System.Collections;

public class Shake : GalvelioFlowAction
{
	public Vector2 ShakeBounds;
	public float ShakePower = 10f;
	public bool ResetPositionAtEnd = true;
	public bool ShakeLocalPos = true;

	protected override void _implUpdate()
	{
		
	}
	
	protected override void _implResetParams()
	{

	}
	
	protected override void _implResetParams(Hashtable data)
	{
		
	}
}
