/*
 * Queues requests for pooled forward enemies and releases them in batches. The static instance is
 * set in Awake and cleared in OnDestroy. The Send methods add requests to two parallel wait lists.
 * Update releases the whole batch by activating the first inactive pooled enemy of each requested
 * type. Pooled enemies report back through the notifying methods, which keep activeEnemies and
 * aliveEnemies current. When the last alive enemy dies while the camera is not back, Update later
 * asks GameplayController to switch state.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyForwardController : MonoBehaviour {
	private static EnemyForwardController _instance;

	public EnemyForward[] threeLittleOnes;
	public EnemyForward[] generalEnemies;

	public List<EnemyForward> activeEnemies;
	public List<EnemyForward> aliveEnemies;

	/// <summary>
	/// waitList and extraSpaces are parallel: entry i of each describes one queued enemy, so they
	/// are always added together and cleared together.
	/// </summary>
	public List<EnemyForwardType> waitList;
	public List<float> extraSpaces;

	private bool waiting;
	private bool stateMustSwitch;

	private float waitStartTime;

	private float stateSwitchTimer;

	public static EnemyForwardController Instance {
		get {
			return _instance;
		}
	}

	private void Awake() {
		_instance = this;

	}

	private void OnDestroy() {
		_instance = null;

	}

	private void Start() {
		activeEnemies = new List<EnemyForward>();
		aliveEnemies = new List<EnemyForward>();

		waitList = new List<EnemyForwardType>();
		extraSpaces = new List<float>();
	}

	public void Initialize() {
		for(int i = 0; i < threeLittleOnes.Length; i++) {
			if(threeLittleOnes[i] != null) {
				threeLittleOnes[i].Initialize();
			}
		}

		for(int i = 0; i < generalEnemies.Length; i++) {
			if(generalEnemies[i] != null) {
				generalEnemies[i].Initialize();
			}
		}

	}


	/// <summary>
	/// Each queued enemy gets extra space i * 300, so a number of 3 queues spaces 0, 300 and 600.
	/// </summary>
	public void SendGeneralEnemies(int number) {
		for(int i = 0; i < number; i++) {
			AddToWaitList(EnemyForwardType.GeneralEnemies, i * 300);
		}
	}

	public void SendThreeLittleOnesPackage(int number) {
		for(int i = 0; i < number; i++) {
			AddToWaitList(EnemyForwardType.ThreeLittleOnes, i * 300);
		}
	}

	/// <summary>
	/// Only the first pooled enemy of the type that is not already active is activated. If every
	/// one is active, or the array holds only nulls, nothing is sent for this entry.
	/// </summary>
	private void ActuallySendEnemy(EnemyForwardType enemyForwardType, float extraSpace) {
		switch(enemyForwardType) {
		case EnemyForwardType.ThreeLittleOnes:
			for(int i = 0; i < threeLittleOnes.Length; i++) {
				if(threeLittleOnes[i] != null && !threeLittleOnes[i].IsActive) {
					threeLittleOnes[i].Activate(extraSpace);
					break;
				}
			}
			break;
			
		case EnemyForwardType.GeneralEnemies:
			for(int i = 0; i < generalEnemies.Length; i++) {
				if(generalEnemies[i] != null && !generalEnemies[i].IsActive) {
					generalEnemies[i].Activate(extraSpace);
					break;
				}
			}
			break;
			
		}
	}
	public void CameraMoved(bool isBack) {
		for(int i = 0; i < activeEnemies.Count; i++) {
			activeEnemies[i].CameraMoved(isBack);
		}
	}

	/// <summary>
	/// Only the first request of a batch starts the wait timer and, while the camera is back,
	/// raises the alarm with 5f. Later requests simply join the same batch until Update flushes it.
	/// </summary>
	private void AddToWaitList(EnemyForwardType type, float space) {
		if(!waiting) {
			if(CameraMover.Instance.CameraIsBack) {
				UIManager.Instance.alarm.Activate(5f);
			}
			waitStartTime = Time.time;
			waiting = true;
		}
		extraSpaces.Add(space);
		waitList.Add(type);
	}

	#region EnemiesNotifying

	public void EnemyForwardActivated(EnemyForward enemy) {
		activeEnemies.Add(enemy);
		aliveEnemies.Add(enemy);
	}

	public void EnemyForwardKilled(EnemyForward enemy, bool byUser) {
		if(byUser) {
			// The int overload of Random.Range excludes its upper bound, so 3 to 5 coin bubbles
			// are sent. Each is worth 100 when Random.value exceeds 0.75, roughly a quarter of the
			// time, and 50 otherwise.
			int cnt = Random.Range(3, 6);
			for(int i = 0; i < cnt; i++) {
				GameplayController.Instance.SendCoinBubble(enemy.myTransform.position,
				                             				Random.value > 1 - 0.25f ? 100 : 50);
			}
		}

		GameplayController.Instance.CurrentGameplay.EnemyForwardIsDead(enemy, byUser);

		aliveEnemies.Remove(enemy);
		// With the horse running fast, the timer starts at 100, already past the 2 second
		// threshold, so Update switches as soon as the horse slows. Otherwise Update waits a
		// little over 2 seconds.
		if(aliveEnemies.Count == 0 && !CameraMover.Instance.CameraIsBack) {
			if(!Horse.Instance.IsRunningFast){
				stateSwitchTimer = 0;
			} else {
				stateSwitchTimer = 100;
			}
			TimeManager.Instance.BackToNormal(0.5f);
			stateMustSwitch = true;
		}
	}

	public void EnemyForwardDeactivated(EnemyForward enemy) {
		activeEnemies.Remove(enemy);
	}
	#endregion

	private void Update() {
		if(waiting) {
			// A batch is released once 4 seconds have passed since its first request, or at once
			// if the camera is not back.
			if(Time.time >= waitStartTime + 4 || !CameraMover.Instance.CameraIsBack) {
				for(int i = 0; i < waitList.Count; i++) {
					ActuallySendEnemy(waitList[i], extraSpaces[i]);
				}
				extraSpaces.Clear ();
				waitList.Clear();
				waiting = false;
			}
		}

		if(stateMustSwitch) {
			stateSwitchTimer += Time.deltaTime;
			if(stateSwitchTimer > 2) {
				if(!Horse.Instance.IsRunningFast) {
					stateMustSwitch = false;
					GameplayController.Instance.SwitchState();
				}
			}
		}
	}
}
