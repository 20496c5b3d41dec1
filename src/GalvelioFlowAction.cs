/*
 * Advances a progress value from 0 to 1 over Duration seconds in Unity's Update and has the
 * subclass apply each frame's clamped value. The shared check then decides whether to loop,
 * reverse or end. PlayFromBegining resets progress, direction and play count, then lets the
 * subclass capture its start values before enabling itself. Stop and Resume only toggle the
 * component and the playing flag.
 */
using UnityEngine;
using System.Collections;


public abstract class GalvelioFlowAction : GalvelioActionCare 
{
	protected float _Flow;
	protected float _Duration;
	protected int _Direction;
	
	protected int _PlayCount;
	/// <summary>
	/// Left at its default of 0, the shared check treats plays as unlimited.
	/// </summary>
	protected int _MaxPlayCount;
	protected bool _PingPong;
	protected bool _Playing;
	protected GalvelioEaseMode _EaseMode;
	
	/// <summary>
	/// When set, progress uses unscaled time: a deltaTime of 0.01 at timeScale 0.5 counts as 0.02
	/// seconds.
	/// </summary>
	public bool realTime;

	protected abstract void _implUpdate();
	
	protected abstract void _implResetParams();
	
	protected abstract void _implResetParams(Hashtable data);

	public override void PlayFromBegining()
	{
		this._Flow = 0f;
		this._Direction = 1;
		this._PlayCount = 0;
		this._implResetParams();
		
		this.enabled = true;
		this._Playing = true;
		this._fire_event(GalvelioActionEvent.OnPlayFromBegining);
	}

	public override void PlayFromBegining(Hashtable data)
	{
		this._Flow = 0f;
		this._Direction = 1;
		this._PlayCount = 0;
		this._implResetParams(data);
		
		this.enabled = true;
		this._Playing = true;
		this._fire_event(GalvelioActionEvent.OnPlayFromBegining);
	}

	public override void Stop()
	{
		this.enabled = false;
		this._Playing = false;
		this._fire_event(GalvelioActionEvent.OnStoppped);
	}

	public override void Resume()
	{
		this.enabled = true;
		this._Playing = true;
		this._fire_event(GalvelioActionEvent.OnResumed);
	}


	void Update()
	{
		if(this._Playing == false)
		{
			// Turning its own component off stops Unity calling Update until a play or resume
			// enables it.
			this.enabled = false;
			return;
		}
		
		if(realTime)
		{
			// At timeScale 0 the frame is skipped, which avoids dividing by zero and freezes the
			// action.
			if(Time.timeScale == 0f)
				return;
			
			this._Flow += Time.deltaTime * (1f/Time.timeScale) * (1f/this._Duration) * this._Direction;
		}
		else
		{
			this._Flow += Time.deltaTime * (1f/this._Duration) * this._Direction;
		}
		
		// With Duration 0 the step is infinite, so any frame with a nonzero deltaTime clamps
		// straight to an end.
		this._Flow = Mathf.Clamp01(this._Flow);
		this._implUpdate();
		
		GalvelioActionCare.FlowBasedActionUpdateCheck(this, ref _Flow, ref _Direction, ref _MaxPlayCount, ref _PingPong, ref _Playing, ref _PlayCount);
		
	}
	
	
	public override bool isPlaying
	{
		// This reports the component's enabled state, not _Playing.
		get{ return this.enabled; }
	}

	public override float Progress
	{
		get{ return this._Flow; }
	}

	public override float Duration
	{
		get
		{
			return _Duration;
		}
		set
		{
			this._Duration = value;
		}
	}

	public override int MaxPlayCount
	{
		get
		{
			return this._MaxPlayCount;
		}
		set
		{
			this._MaxPlayCount = value;
		}
	}

	public override bool PingPongLoop
	{
		get
		{
			return this._PingPong;
		}
		set
		{
			this._PingPong = value;
		}
	}

	public override GalvelioEaseMode EaseMode
	{
		get
		{
			return _EaseMode;
		}
		set
		{
			this._EaseMode = value;
		}
	}

	public override int CurrentPlayCount
	{
		get
		{
			return _PlayCount;
		}
	}


}
