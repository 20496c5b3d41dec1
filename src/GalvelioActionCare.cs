/*
 * Defines the shared contract for timed actions and their event callback, plus two static helpers
 * that flow-based subclasses use each frame. One helper turns a clamped 0-to-1 progress into a
 * loop, reverse or end decision. The other maps progress through an easing curve. Subclasses pass
 * their own state fields by reference, so the helper can change them after the frame's value is
 * applied.
 */
using UnityEngine;
using System.Collections;

public abstract class GalvelioActionCare : MonoBehaviour
{

	//================--------------CALLBACK--------------------
	public delegate void HandleActionEvent(GalvelioActionCare act, GalvelioActionEvent e);

	public event HandleActionEvent OnActionEvent;

	protected void _fire_event(GalvelioActionEvent e)
	{
		if(OnActionEvent != null)
			OnActionEvent(this, e);
	}



	//================--------------METHODS--------------------
	public abstract void PlayFromBegining();
	
	public abstract void PlayFromBegining(Hashtable data);

	public abstract void Stop();

	public abstract void Resume();

	
	
	
	//================--------------PROPERTIES--------------------
	public abstract bool isPlaying { get; }
	
	public abstract float Progress { get; }

	public abstract float Duration { get; set; }

	public abstract int MaxPlayCount { get; set; }

	public abstract bool PingPongLoop { get; set; }

	public abstract GalvelioEaseMode EaseMode { get; set; }

	public abstract int CurrentPlayCount { get; }
	
	
	//================--------------STATIC METHOD--------------------
	public static void FlowBasedActionUpdateCheck(
		GalvelioActionCare act,
		ref float _Flow,
		ref int _Direction,
		ref int _MaxPlayCount, 
		ref bool _PingPong,
		ref bool _Playing,
		ref int _PlayCount)
	{
		// Exact comparison works because the caller clamps with Mathf.Clamp01, which returns
		// exactly 1 or 0 at the ends. With ping-pong each leg counts as one play, so MaxPlayCount
		// 2 plays forward, reverses and ends back at 0.
		if(_Flow == 1f)
		{
			_PlayCount++;
			
			// A MaxPlayCount of zero or less never reaches the end branch.
			if(_PlayCount < _MaxPlayCount || _MaxPlayCount <= 0)
			{
				if(_PingPong)
				{
					_Direction = -1;
				}
				else
				{
					_Direction = 1;
					_Flow = 0f;
				}
				
				act._fire_event(GalvelioActionEvent.OnLoopEnded);
			}
			else
			{
				_Playing = false;
				act.enabled = false;
				act._fire_event(GalvelioActionEvent.OnEnded);
			}
			
		}
		else if(_Flow == 0f && _Direction == -1)
		{
			_PlayCount++;
			
			if(_PlayCount < _MaxPlayCount || _MaxPlayCount <= 0)
			{
				_Direction = 1;
				act._fire_event(GalvelioActionEvent.OnLoopEnded);
			}
			else
			{
				_Playing = false;
				act.enabled = false;
				act._fire_event(GalvelioActionEvent.OnEnded);
			}
		}
	}
	
	
	public static float GetEaseFlow(float flow, GalvelioEaseMode ease)
	{
		switch(ease)
		{
		case GalvelioEaseMode.Linear:
			return flow;
			
		case GalvelioEaseMode.CubicIn:
			return flow*flow*flow;
			
		case GalvelioEaseMode.CubicOut:
			return (flow-1f)*(flow-1f)*(flow-1f) + 1f;
			
		case GalvelioEaseMode.CubicInOut:
			// Worked values: 0.25 gives 0.0625, 0.5 gives 0.5 from both halves, and 0.75 gives
			// 0.9375.
			return flow*2f < 1 ? flow*flow*flow*4f : ((flow-1f)*(flow-1f)*(flow-1f)*8f + 1f)/2f + 0.5f;
		}
		
		// An unlisted mode yields 0, which holds the target at its start value.
		return 0f;
	}

	
}
