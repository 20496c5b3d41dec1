/*
 * Keeps a pool of pre-built enemies for each kind, hands them out on request, and reacts to game
 * events that touch every enemy on screen. Initialize must run first: it sizes each pool from the
 * current gameplay's per-type maximum, parents every instance under poolTransform, and builds one
 * object per boss type the gameplay allows. SendEnemy and SendBoss route a type to a per-pool
 * method, which finds the first inactive instance, copies its damage and resistances from
 * ItemsInfo, activates it and applies a behavior. activeEnemies is the shared list that
 * EnemyActivated and EnemyDeactivated maintain, and that the speed, camera, damage, kill and
 * scene-empty methods walk. Drumming switches on a protection state that lowers damageK and
 * attaches UI protection bubbles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A scene singleton: Awake publishes the instance through Instance and OnDestroy clears it, so
/// Instance is null before Awake runs and after the object is destroyed.
/// </summary>
public class EnemyController : MonoBehaviour {
	
	public static EnemyController Instance {
		get {
			return _instance;
		}
	}
	private static EnemyController _instance;
	
	// We're putting all enemiy we use in scene under this gameobject
	public Transform poolTransform;

	/// <summary>
	/// Each prefab must carry an Enemy component with myTransform set, because InstantiateEnemy
	/// reads both right after instantiating it.
	/// </summary>
	public GameObject runningEnemyPrefab;
	public GameObject armadilloEnemyPrefab;
	public GameObject wizard1EnemyPrefab;
	public GameObject wizard2EnemyPrefab;
	public GameObject bigRunningEnemyPrefab;
	public GameObject cowEnemyPrefab;
	public GameObject birdEnemyPrefab;
	public GameObject hedgehogEnemyPrefab;
	public GameObject drummerEnemyPrefab;
	public GameObject carrierEnemyPrefab;	
	public GameObject bigBossPrefab;
	public GameObject piggyBossPrefab;
	public GameObject rhinoBossPrefab;
	public GameObject caneBossPrefab;

	/// <summary>
	/// These prefabs feed the pools for Runner2, BigRunner2, Elephant, Bird2, Wizard2,
	/// FlyingWizard2 and ScubaDiver. wizard3Prefab maps to the Wizard2 type and wizard4Prefab to
	/// FlyingWizard2, not to Wizard.
	/// </summary>
	public GameObject runningEnemy2Prefab;
	public GameObject bigRunningEnemy2Prefab;
	public GameObject elephantEnemyPrefab;
	public GameObject birdEnemy2Prefab;
	public GameObject wizard3Prefab;
	public GameObject wizard4Prefab;
	public GameObject scubadiverEnemyPrefab;

	// List of enemies we're using in scene
	public List<Enemy> activeEnemies;
	
	public AnimationCurve normalJumpCurve;
	
	private float cartDefaultSpeed;
	/// <summary>
	/// Pools filled by Initialize. Each array's length is the most enemies of that kind that can be
	/// out at once, because a Send method returns null when every slot is active.
	/// </summary>
	private Enemy[] armadilloEnemies;
	private Enemy[] runningEnemies;
	private Enemy[] wizardEnemies;
	private Enemy[] wizard2Enemies;
	private Enemy[] bigRunningEnemies;
	private Enemy[] cowEnemies;
	private Enemy[] birdEnemies;
	private Enemy[] hedgehogEnemies;
	private Enemy[] drummerEnemies;
	private Enemy[] carrierEnemies;

	private Enemy[] runner2Enemies;
	private Enemy[] bigRunning2Enemies;
	private Enemy[] elephantEnemies;
	private Enemy[] bird2Enemies;
	private Enemy[] wizard3Enemies;
	private Enemy[] wizard4Enemies;
	private Enemy[] scubadiverEnemies;

	
	// Damage multiplier
	public float damageK;
	
	// With these fields we can keep track of boss, 
	// when boss is dead, we can just reload the scene for the next boss
	[HideInInspector]
	public Enemy bigBoss;
	[HideInInspector]
	public Enemy piggyBoss;
	[HideInInspector]
	public Enemy rhinoBoss;
	[HideInInspector]
	public Enemy caneBoss;
	
	/// <summary>
	/// True between DrummingStarted and DrummingStopped. While it is set, SendEnemy gives each
	/// newly sent enemy a free protection bubble.
	/// </summary>
	private bool enemiesInProtection = false;

	/// <summary>
	/// damageK is set to 1 at startup, so any value entered in the inspector is overwritten.
	/// </summary>
	void Awake () {
		_instance = this;
		damageK = 1;
	}
	
  	void OnDestroy() {
		_instance = null;
	}

	/// <summary>
	/// Editor context-menu helper that fills only the runner and armadillo arrays, from components
	/// already under this object. Initialize replaces both arrays with fresh instances.
	/// </summary>
	[ContextMenu("Collect enemies")]
    void CollectEnemies() {
		runningEnemies = GetComponentsInChildren<RunningEnemy>();
    	armadilloEnemies = GetComponentsInChildren<ArmadilloEnemy>();
	}
	
	/// <summary>
	/// Must run before any Send call, and after the Cart, GameplayController and RandomGameplay
	/// instances exist, because it reads all three. It creates a new, empty activeEnemies list, so
	/// a second call loses track of enemies held in the earlier list.
	/// </summary>
	public void Initialize() {
		cartDefaultSpeed = Cart.Instance.CurrentSpeed;
		activeEnemies = new List<Enemy>();
		
		runningEnemies = InstantiateEnemy(runningEnemyPrefab, GameplayController.Instance.CurrentGameplay.GetMaxNumberOfEnemy(EnemyType.Runner));
		armadilloEnemies = InstantiateEnemy(armadilloEnemyPrefab, GameplayController.Instance.CurrentGameplay.GetMaxNumberOfEnemy(EnemyType.Armadillo));
		// Both wizard pools are sized by the Wizard maximum, so up to twice that many Wizard-type
		// enemies can be out at once, split between the two prefabs.
		wizardEnemies = InstantiateEnemy(wizard1EnemyPrefab, GameplayController.Instance.CurrentGameplay.GetMaxNumberOfEnemy(EnemyType.Wizard));
		wizard2Enemies = InstantiateEnemy(wizard2EnemyPrefab, GameplayController.Instance.CurrentGameplay.GetMaxNumberOfEnemy(EnemyType.Wizard));
		bigRunningEnemies = InstantiateEnemy(bigRunningEnemyPrefab, GameplayController.Instance.CurrentGameplay.GetMaxNumberOfEnemy(EnemyType.BigRunner));
		// The cow pool gets room for the Cow and Drummer maxima combined. For example, maxima of 2
		// and 1 give three cow instances.
		cowEnemies = InstantiateEnemy(cowEnemyPrefab, GameplayController.Instance.CurrentGameplay.GetMaxNumberOfEnemy(EnemyType.Cow) + GameplayController.Instance.CurrentGameplay.GetMaxNumberOfEnemy(EnemyType.Drummer));
		birdEnemies = InstantiateEnemy(birdEnemyPrefab, GameplayController.Instance.CurrentGameplay.GetMaxNumberOfEnemy(EnemyType.Bird));
		hedgehogEnemies = InstantiateEnemy(hedgehogEnemyPrefab, GameplayController.Instance.CurrentGameplay.GetMaxNumberOfEnemy(EnemyType.Hedgehog));
		drummerEnemies = InstantiateEnemy(drummerEnemyPrefab, GameplayController.Instance.CurrentGameplay.GetMaxNumberOfEnemy(EnemyType.Drummer));
		carrierEnemies = InstantiateEnemy(carrierEnemyPrefab, GameplayController.Instance.CurrentGameplay.GetMaxNumberOfEnemy(EnemyType.Carrier));

		runner2Enemies = InstantiateEnemy(runningEnemy2Prefab, GameplayController.Instance.CurrentGameplay.GetMaxNumberOfEnemy(EnemyType.Runner2));
		bigRunning2Enemies = InstantiateEnemy(bigRunningEnemy2Prefab, GameplayController.Instance.CurrentGameplay.GetMaxNumberOfEnemy(EnemyType.BigRunner2));
        elephantEnemies = InstantiateEnemy(elephantEnemyPrefab, GameplayController.Instance.CurrentGameplay.GetMaxNumberOfEnemy(EnemyType.Elephant));
		bird2Enemies = InstantiateEnemy(birdEnemy2Prefab, GameplayController.Instance.CurrentGameplay.GetMaxNumberOfEnemy(EnemyType.Bird2));
		wizard3Enemies = InstantiateEnemy(wizard3Prefab, GameplayController.Instance.CurrentGameplay.GetMaxNumberOfEnemy(EnemyType.Wizard2));
		wizard4Enemies = InstantiateEnemy(wizard4Prefab, GameplayController.Instance.CurrentGameplay.GetMaxNumberOfEnemy(EnemyType.FlyingWizard2));
		scubadiverEnemies = InstantiateEnemy(scubadiverEnemyPrefab, GameplayController.Instance.CurrentGameplay.GetMaxNumberOfEnemy(EnemyType.ScubaDiver));

        // A boss is built only when its maximum is above zero. Otherwise its field stays null, and
        // the matching Send*Boss method cannot be used.
        if(GameplayController.Instance.CurrentGameplay.GetMaxNumberOfEnemy(EnemyType.PiggyBoss) > 0)
        {
            piggyBoss = InstantiateEnemy(piggyBossPrefab);
        }
        if(GameplayController.Instance.CurrentGameplay.GetMaxNumberOfEnemy(EnemyType.BigBoss) > 0)
        {
            bigBoss = InstantiateEnemy(bigBossPrefab);
        }
        if(GameplayController.Instance.CurrentGameplay.GetMaxNumberOfEnemy(EnemyType.RhinoBoss) > 0)
        {
            rhinoBoss = InstantiateEnemy(rhinoBossPrefab);
        }
		if(GameplayController.Instance.CurrentGameplay.GetMaxNumberOfEnemy(EnemyType.CaneBoss) > 0)
        {
            caneBoss = InstantiateEnemy(caneBossPrefab);
        }
		
		// When random gameplay is enabled, the first enemy goes out one second later through the
		// coroutine instead of at once.
		if (RandomGameplay.Instance.enabled){
			StartCoroutine(StartAfter(1));
		}
		
	}
	
	IEnumerator StartAfter(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		SendEnemies();
	}
		
	/// <summary>
	/// damageK drops to 0.1, a tenth of normal, for as long as drumming lasts. Bubbles are handed
	/// out in activeEnemies order, skipping drummers. With active enemies [Runner, Drummer, Cow],
	/// bubble 0 goes to the runner and bubble 1 to the cow. UIManager must hold at least as many
	/// bubbles as there are non-drummer active enemies.
	/// </summary>
	public void DrummingStarted() {
		enemiesInProtection = true;
		EnemyController.Instance.damageK = 0.1f;
		int i = 0;
		foreach(Enemy enemy in activeEnemies) {
			if(enemy.type != EnemyType.Drummer) {
				UIManager.Instance.protectionBubbles[i++].Activate(enemy);
			}
		}
	}
	
	/// <summary>
	/// Restores damageK to 1 and deactivates every bubble in UIManager, including any that
	/// SendEnemy handed out during drumming.
	/// </summary>
	public void DrummingStopped() {
		enemiesInProtection = false;
		EnemyController.Instance.damageK = 1;
		for(int i = 0; i < UIManager.Instance.protectionBubbles.Length; i++) {
			UIManager.Instance.protectionBubbles[i].Deactivate();
		}
	}
	
	/// <summary>
	/// Indexes enemiesInfo by the enum's integer value, so that array must list its entries in the
	/// same order as EnemyType.
	/// </summary>
	EnemyInfo GetInfo(EnemyType type) {
		return ItemsInfo.Instance.enemiesInfo[(int)type];
	}
	
	/// <summary>
	/// Builds count instances of prefab and parents each one under poolTransform. A count of zero
	/// yields an empty array, so the Send methods for that pool simply return null.
	/// </summary>
	Enemy[] InstantiateEnemy(GameObject prefab, int count) {
		Enemy[] enemies = new Enemy[count];
		for(int i=0; i < count; i++) {
			GameObject enemyObject = Instantiate(prefab);
			enemies[i] = enemyObject.GetComponent<Enemy>();
			enemies[i].myTransform.parent = poolTransform;
		}
		return enemies;
	}
	
	/// <summary>
	/// Single-instance form, used for the bosses. It returns the new Enemy without storing it
	/// anywhere.
	/// </summary>
	Enemy InstantiateEnemy(GameObject prefab) {
		GameObject enemyObject = Instantiate(prefab);
		Enemy newEnemy = enemyObject.GetComponent<Enemy>();
		newEnemy.myTransform.parent = poolTransform;
		return newEnemy;
	}
	
	/// <summary>
	/// Sends a single enemy from the second wizard pool, with no behavior.
	/// </summary>
	void SendEnemies() {
		SendWizard2Enemy(null);
	}
	
	/// <summary>
	/// Every active enemy recomputes its speed. When the cart's SpeedK is exactly 1, each enemy
	/// also gets CartSpeedBackToNormal after its refresh.
	/// </summary>
	public void CartSpeedChanged() {
		for(int i = 0; i < activeEnemies.Count; i++) {
			activeEnemies[i].RefreshSpeed();
			if(Cart.Instance.SpeedK == 1) activeEnemies[i].CartSpeedBackToNormal();
		}
	}
	
    public void CameraMoved (bool isBack) {
		for(int i = 0; i < activeEnemies.Count; i++) {
			activeEnemies[i].CameraMoved(isBack);
		}
    }

	/// <summary>
	/// Sends a runner with forShow set and a one-step behavior. EnemyDead grants no coins when a
	/// for-show runner dies.
	/// </summary>
	public Enemy SendEnemyForShow () {
		DestinationTime[] behavior = new DestinationTime[1];
		behavior[0] = new DestinationTime(3,1.5f);
		return this.SendEnemy(EnemyType.Runner, 0, true, behavior);
	}

    /// <summary>
    /// These overloads fill in tag 0, forShow false and a null behavior.
    /// </summary>
    public Enemy SendEnemy(EnemyType type) {
        return SendEnemy(type, 0, false);
    }

    public Enemy SendEnemy(EnemyType type, int tag) {
        return SendEnemy(type, tag, false);
    }

    public Enemy SendEnemy(EnemyType type, int tag, bool forShow) {
        return SendEnemy(type, tag, forShow, null);
    }

    /// <summary>
    /// tag matters only for Carrier, where it is cast to the CarriyingItem being carried. Returns
    /// null when the chosen pool has no inactive enemy, and also for any non-boss type that has no
    /// case here.
    /// </summary>
    public Enemy SendEnemy(EnemyType type, int tag, bool forShow, DestinationTime[] behavior) {
        Enemy enemy = null;
        switch (type)
        {
        case EnemyType.Runner:
            enemy = SendRunningEnemy(forShow, behavior);
            break;
        case EnemyType.BigRunner:
            enemy = SendBigRunningEnemy(behavior);
            break;
        case EnemyType.Armadillo:
            enemy = SendArmadilloEnemy(behavior);
            break;
        case EnemyType.Wizard:
            // Wizard picks one of the two wizard pools with even odds. If the picked pool is full,
            // the result is null even when the other pool has a free slot.
            if (Random.value < 0.5f) {
                enemy = SendWizardEnemy(behavior);
            } else {
                enemy = SendWizard2Enemy(behavior);
            }
            break;
        case EnemyType.Cow:
            enemy = SendCowEnemy(behavior);
            break;
        case EnemyType.Bird:
            enemy = SendBirdEnemy(behavior);
            break;
        case EnemyType.Hedgehog:
            enemy = SendHedgehogEnemy(behavior);
            break;
        case EnemyType.Drummer:
            enemy = SendDrummerEnemies(behavior);
            break;
        case EnemyType.Carrier:
            enemy = SendCarrierEnemy((CarriyingItem)tag, behavior);
            break;
        case EnemyType.Runner2:
            enemy = SendRunningEnemy2(forShow, behavior);
            break;
        case EnemyType.BigRunner2:
            enemy = SendBigRunningEnemy2(behavior);
            break;
       case EnemyType.Elephant:
            enemy = SendElephantEnemy(behavior);
            break;
       case EnemyType.Bird2:
            enemy = SendBird2Enemy(behavior);
            break;
       case EnemyType.Wizard2:
            enemy = SendWizard3Enemy(behavior);
            break;
        case EnemyType.FlyingWizard2:
            enemy = SendWizard4Enemy(behavior);
            break;
        case EnemyType.ScubaDiver:
            enemy = SendScubadiverEnemy(behavior);
            break;
        case EnemyType.BigBoss:
        case EnemyType.PiggyBoss:
        case EnemyType.RhinoBoss:
        case EnemyType.CaneBoss:
            throw new UnityException("You have to use method [SendBoss] for sending bosses.");
        }

        // An enemy sent during drumming is shielded as well, with the first free bubble. If
        // SendEnemy found no free pooled enemy, null is passed to Activate here.
        if (enemiesInProtection)
            foreach (ProtectionBubble bubble in UIManager.Instance.protectionBubbles)
                if (!bubble.myGameObject.activeSelf) { bubble.Activate(enemy); break; }
		return enemy;
    }

    /// <summary>
    /// The regular types in the first group throw. Any type in neither group, such as Carrier or
    /// Runner2, falls through and does nothing. level is passed on to the boss's SetLevel.
    /// </summary>
    public void SendBoss(EnemyType type, int level, DestinationTime[] behavior) {
        switch (type)
        {
        case EnemyType.Runner:
        case EnemyType.BigRunner:
        case EnemyType.Armadillo:
        case EnemyType.Wizard:
        case EnemyType.Cow:
        case EnemyType.Bird:
        case EnemyType.Hedgehog:
        case EnemyType.Drummer:
            throw new UnityException("You have to use method [SendEnemy] for sending regular enemies.");
        case EnemyType.BigBoss:
            SendBigBoss(level, behavior);
            break;
        case EnemyType.PiggyBoss:
            SendPiggyBoss(level, behavior);
            break;
        case EnemyType.RhinoBoss:
            SendRhinoBoss(level, behavior);
            break;
        case EnemyType.CaneBoss:
            SendCaneBoss(level, behavior);
            break;
        }
    }

	/// <summary>
	/// Takes the first inactive bird in pool order. Resistances are copied into a new array rather
	/// than shared, so later changes to the enemy's armor leave ItemsInfo's data untouched. Stats
	/// are set before Activate and the behavior after it. With no free bird, the result is null.
	/// </summary>
	public Enemy SendBirdEnemy(DestinationTime[] behavior) {
		EnemyInfo enemyInfo = GetInfo(EnemyType.Bird);
		foreach(Enemy enemy in birdEnemies) {
			if(!enemy.IsActive) {
				enemy.damageAmount = enemyInfo.damageAmount;
				enemy.armor.resistances = new int[enemyInfo.resistants.Length];
				for(int i = 0; i < enemyInfo.resistants.Length; i++) {
					enemy.armor.resistances[i] = enemyInfo.resistants[i];
                }
				enemy.Activate();
                enemy.SetBehavior(behavior);
				return enemy;
			}
		}
		return null;
	}

    public Enemy SendBird2Enemy(DestinationTime[] behavior) {
		EnemyInfo enemyInfo = GetInfo(EnemyType.Bird2);
		foreach(Enemy enemy in bird2Enemies) {
			if(!enemy.IsActive) {
				enemy.damageAmount = enemyInfo.damageAmount;
				enemy.armor.resistances = new int[enemyInfo.resistants.Length];
				for(int i = 0; i < enemyInfo.resistants.Length; i++) {
					enemy.armor.resistances[i] = enemyInfo.resistants[i];
                }
				enemy.Activate();
                enemy.SetBehavior(behavior);
				return enemy;
			}
		}
		return null;
	}	

	/// <summary>
	/// Carriers skip the stat copy and receive their item through CarrierEnemy.Activate. Every
	/// pooled enemy here must be a CarrierEnemy for that call.
	/// </summary>
	public Enemy SendCarrierEnemy(CarriyingItem item, DestinationTime[] behavior) {
		foreach(Enemy enemy in carrierEnemies) {
			if(!enemy.IsActive) {
				CarrierEnemy myEnemy = enemy as CarrierEnemy;
				myEnemy.Activate(item);
                enemy.SetBehavior(behavior);
				return enemy;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Same pattern as the bird pool, run on the drummer pool with the Drummer stats.
	/// </summary>
	public Enemy SendDrummerEnemies (DestinationTime[] behavior) {

		EnemyInfo enemyInfo = GetInfo(EnemyType.Drummer);
		foreach(Enemy enemy in drummerEnemies) {
			if(!enemy.IsActive) {
				enemy.damageAmount = enemyInfo.damageAmount;
				enemy.armor.resistances = new int[enemyInfo.resistants.Length];
				for(int i = 0; i < enemyInfo.resistants.Length; i++) {
					enemy.armor.resistances[i] = enemyInfo.resistants[i];
                }
				enemy.Activate();
                enemy.SetBehavior(behavior);
				return enemy;
			}
		}
		return null;

	}

    public Enemy SendRunningEnemy() {
        return SendRunningEnemy(false);
    }

    public Enemy SendRunningEnemy(bool forShow) {
        return SendRunningEnemy(forShow, null);
    }
	
	/// <summary>
	/// Logs and returns null when Initialize has not built the pool yet. Random.Range with integer
	/// bounds excludes the upper one, so the armor set index is 0 or 1, and the runner's armor must
	/// be a MultiSetArmor. forShow is passed on to Activate.
	/// </summary>
	public Enemy SendRunningEnemy(bool forShow, DestinationTime[] behavior) {
		
        if(runningEnemies == null)
        {
            Debug.Log("Running enemies null");
            return null;
        }
		EnemyInfo enemyInfo = GetInfo(EnemyType.Runner);
		foreach(Enemy enemy in runningEnemies) {
			if(!enemy.IsActive) {
                MultiSetArmor armor = enemy.armor as MultiSetArmor;
                armor.SetArmorSetIndex(Random.Range(0,2));
				enemy.damageAmount = enemyInfo.damageAmount;
				enemy.armor.resistances = new int[enemyInfo.resistants.Length];
				for(int i = 0; i < enemyInfo.resistants.Length; i++) {
					enemy.armor.resistances[i] = enemyInfo.resistants[i];
                }
				enemy.Activate(forShow);
				enemy.SetBehavior(behavior);
				return enemy;
			}
		}
		return null;
	}

	/// <summary>
	/// Same steps as the first runner method, without the armor-set choice.
	/// </summary>
	public Enemy SendRunningEnemy2(bool forShow, DestinationTime[] behavior) {
        if(runner2Enemies == null)
        {
            Debug.Log("Running enemies 2 null");
            return null;
        }
		EnemyInfo enemyInfo = GetInfo(EnemyType.Runner2);
		foreach(Enemy enemy in runner2Enemies) {
			if(!enemy.IsActive) {
				enemy.damageAmount = enemyInfo.damageAmount;
				enemy.armor.resistances = new int[enemyInfo.resistants.Length];
				for(int i = 0; i < enemyInfo.resistants.Length; i++) {
					enemy.armor.resistances[i] = enemyInfo.resistants[i];
                }
				enemy.Activate(forShow);
				enemy.SetBehavior(behavior);
				return enemy;
			}
		}
		return null;
	}

	/// <summary>
	/// Logs and returns null when the pool has not been built yet.
	/// </summary>
	public Enemy SendArmadilloEnemy(DestinationTime[] behavior) {
       
        if(armadilloEnemies == null)
        {
            Debug.Log("armadilloEnemies null");
            return null;
        }
		EnemyInfo enemyInfo = GetInfo(EnemyType.Armadillo);
		foreach(Enemy enemy in armadilloEnemies) {
			if(!enemy.IsActive) {
				enemy.damageAmount = enemyInfo.damageAmount;
				enemy.armor.resistances = new int[enemyInfo.resistants.Length];
				for(int i = 0; i < enemyInfo.resistants.Length; i++) {
					enemy.armor.resistances[i] = enemyInfo.resistants[i];
                }
				enemy.Activate();
				enemy.SetBehavior(behavior);
				return enemy;
			}
		}
		return null;
	}
	
	public Enemy SendScubadiverEnemy(DestinationTime[] behavior) {
		EnemyInfo enemyInfo = GetInfo(EnemyType.ScubaDiver);
		foreach(Enemy enemy in scubadiverEnemies) {
			if(!enemy.IsActive) {
				enemy.damageAmount = enemyInfo.damageAmount;
				enemy.armor.resistances = new int[enemyInfo.resistants.Length];
				for(int i = 0; i < enemyInfo.resistants.Length; i++) {
					enemy.armor.resistances[i] = enemyInfo.resistants[i];
                }
				enemy.Activate();
				enemy.SetBehavior(behavior);
				return enemy;
			}
		}
		return null;
	}	
	
	public Enemy SendWizardEnemy(DestinationTime[] behavior) {
		
		EnemyInfo enemyInfo = GetInfo(EnemyType.Wizard);
		foreach(Enemy enemy in wizardEnemies) {
			if(!enemy.IsActive) {
				enemy.damageAmount = enemyInfo.damageAmount;
				enemy.armor.resistances = new int[enemyInfo.resistants.Length];
				for(int i = 0; i < enemyInfo.resistants.Length; i++) {
					enemy.armor.resistances[i] = enemyInfo.resistants[i];
                }
				enemy.Activate();
				enemy.SetBehavior(behavior);
				return enemy;
			}
		}
		return null;
	}
	
	public Enemy SendHedgehogEnemy(DestinationTime[] behavior) {
		
		EnemyInfo enemyInfo = GetInfo(EnemyType.Hedgehog);
		foreach(Enemy enemy in hedgehogEnemies) {
			if(!enemy.IsActive) {
				enemy.damageAmount = enemyInfo.damageAmount;
				enemy.armor.resistances = new int[enemyInfo.resistants.Length];
				for(int i = 0; i < enemyInfo.resistants.Length; i++) {
					enemy.armor.resistances[i] = enemyInfo.resistants[i];
                }
				enemy.Activate();
				enemy.SetBehavior(behavior);
				return enemy;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Reads the Wizard entry of ItemsInfo, the same stats the first wizard pool uses, because both
	/// pools serve the Wizard type.
	/// </summary>
	public Enemy SendWizard2Enemy(DestinationTime[] behavior) {
		
		EnemyInfo enemyInfo = GetInfo(EnemyType.Wizard);
		foreach(Enemy enemy in wizard2Enemies) {
			if(!enemy.IsActive) {
				enemy.damageAmount = enemyInfo.damageAmount;
				enemy.armor.resistances = new int[enemyInfo.resistants.Length];
				for(int i = 0; i < enemyInfo.resistants.Length; i++) {
					enemy.armor.resistances[i] = enemyInfo.resistants[i];
                }
				enemy.Activate();
				enemy.SetBehavior(behavior);
				return enemy;
			}
		}
		return null;
	}

	/// <summary>
	/// Serves EnemyType.Wizard2 from the wizard3 pool.
	/// </summary>
	public Enemy SendWizard3Enemy(DestinationTime[] behavior) {
		EnemyInfo enemyInfo = GetInfo(EnemyType.Wizard2);
		foreach(Enemy enemy in wizard3Enemies) {
			if(!enemy.IsActive) {
				enemy.damageAmount = enemyInfo.damageAmount;
				enemy.armor.resistances = new int[enemyInfo.resistants.Length];
				for(int i = 0; i < enemyInfo.resistants.Length; i++) {
					enemy.armor.resistances[i] = enemyInfo.resistants[i];
                }
				enemy.Activate();
				enemy.SetBehavior(behavior);
				return enemy;
			}
		}
		return null;
	}

	/// <summary>
	/// Serves EnemyType.FlyingWizard2 from the wizard4 pool.
	/// </summary>
	public Enemy SendWizard4Enemy(DestinationTime[] behavior) {
		EnemyInfo enemyInfo = GetInfo(EnemyType.FlyingWizard2);
		foreach(Enemy enemy in wizard4Enemies) {
			if(!enemy.IsActive) {
				enemy.damageAmount = enemyInfo.damageAmount;
				enemy.armor.resistances = new int[enemyInfo.resistants.Length];
				for(int i = 0; i < enemyInfo.resistants.Length; i++) {
					enemy.armor.resistances[i] = enemyInfo.resistants[i];
                }
				enemy.Activate();
				enemy.SetBehavior(behavior);
				return enemy;
			}
		}
		return null;
	}
		
	public Enemy SendBigRunningEnemy(DestinationTime[] behavior) {
		
		EnemyInfo enemyInfo = GetInfo(EnemyType.BigRunner);
		foreach(Enemy enemy in bigRunningEnemies) {
			if(!enemy.IsActive) {
				enemy.damageAmount = enemyInfo.damageAmount;
				enemy.armor.resistances = new int[enemyInfo.resistants.Length];
				for(int i = 0; i < enemyInfo.resistants.Length; i++) {
					enemy.armor.resistances[i] = enemyInfo.resistants[i];
                }
				enemy.Activate();
                enemy.SetBehavior(behavior);
				return enemy;
			}
		}
		return null;
	}
	
	public Enemy SendBigRunningEnemy2(DestinationTime[] behavior) {
		
		EnemyInfo enemyInfo = GetInfo(EnemyType.BigRunner2);
		foreach(Enemy enemy in bigRunning2Enemies) {
			if(!enemy.IsActive) {
				enemy.damageAmount = enemyInfo.damageAmount;
				enemy.armor.resistances = new int[enemyInfo.resistants.Length];
				for(int i = 0; i < enemyInfo.resistants.Length; i++) {
					enemy.armor.resistances[i] = enemyInfo.resistants[i];
                }
				enemy.Activate();
				enemy.SetBehavior(behavior);
				return enemy;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns the enemy cast to CowEnemy. This pool also holds the extra room that Initialize
	/// sized for drummers.
	/// </summary>
	public CowEnemy SendCowEnemy(DestinationTime[] behavior) {
		
		EnemyInfo enemyInfo = GetInfo(EnemyType.Cow);
		foreach(Enemy enemy in cowEnemies) {
			if(!enemy.IsActive) {
				enemy.damageAmount = enemyInfo.damageAmount;
				enemy.armor.resistances = new int[enemyInfo.resistants.Length];
				for(int i = 0; i < enemyInfo.resistants.Length; i++) {
					enemy.armor.resistances[i] = enemyInfo.resistants[i];
                }
				enemy.Activate();
				enemy.SetBehavior(behavior);
				return enemy as CowEnemy;
			}
		}
		return null;
	}

	/// <summary>
	/// Elephants are also returned cast to CowEnemy.
	/// </summary>
	public CowEnemy SendElephantEnemy(DestinationTime[] behavior) {
		
		EnemyInfo enemyInfo = GetInfo(EnemyType.Elephant);
		foreach(Enemy enemy in elephantEnemies) {
			if(!enemy.IsActive) {
				enemy.damageAmount = enemyInfo.damageAmount;
				enemy.armor.resistances = new int[enemyInfo.resistants.Length];
				for(int i = 0; i < enemyInfo.resistants.Length; i++) {
					enemy.armor.resistances[i] = enemyInfo.resistants[i];
                }
				enemy.Activate();
				enemy.SetBehavior(behavior);
				return enemy as CowEnemy;
			}
		}
		return null;
	}

	/// <summary>
	/// Requires bigBoss to exist, which Initialize ensures only when the gameplay allows a BigBoss.
	/// The object is switched off first, then its stats are copied, Activate runs, the level is
	/// applied, and the behavior comes last. A repeated call reuses the same single instance.
	/// </summary>
	public void SendBigBoss(int level, DestinationTime[] behavior) {
        bigBoss.myGameObject.SetActive(false);
		EnemyInfo enemyInfo = Instance.GetInfo(EnemyType.BigBoss);
		bigBoss.damageAmount = enemyInfo.damageAmount;
		bigBoss.armor.resistances = new int[enemyInfo.resistants.Length];
		for(int i = 0; i < enemyInfo.resistants.Length; i++) {
			bigBoss.armor.resistances[i] = enemyInfo.resistants[i];
		}
		bigBoss.Activate();
        (bigBoss as BigBossEnemy).SetLevel(level);
        bigBoss.SetBehavior(behavior);
	}
	
	public void SendPiggyBoss(int level, DestinationTime[] behavior) {
        piggyBoss.myGameObject.SetActive(false);
		EnemyInfo enemyInfo = Instance.GetInfo(EnemyType.PiggyBoss);
		piggyBoss.damageAmount = enemyInfo.damageAmount;
		piggyBoss.armor.resistances = new int[enemyInfo.resistants.Length];
		for(int i = 0; i < enemyInfo.resistants.Length; i++) {
			piggyBoss.armor.resistances[i] = enemyInfo.resistants[i];
		}
		piggyBoss.Activate();
        (piggyBoss as PiggyBossEnemy).SetLevel(level);
        piggyBoss.SetBehavior(behavior);
	}
	
	public void SendRhinoBoss(int level,DestinationTime[] behavior) {
        rhinoBoss.myGameObject.SetActive(false);
        EnemyInfo enemyInfo = Instance.GetInfo(EnemyType.RhinoBoss);
		rhinoBoss.damageAmount = enemyInfo.damageAmount;
		rhinoBoss.armor.resistances = new int[enemyInfo.resistants.Length];
		for(int i = 0; i < enemyInfo.resistants.Length; i++) {
			rhinoBoss.armor.resistances[i] = enemyInfo.resistants[i];
		}
		rhinoBoss.Activate();
        (rhinoBoss as RhinoBossEnemy).SetLevel(level);
		rhinoBoss.SetBehavior(behavior);
	}
	
	/// <summary>
	/// Unlike the other bosses, a null armor or a null resistance list is logged and skipped. The
	/// resistances are left as they were, and the boss is still activated.
	/// </summary>
	public void SendCaneBoss(int level, DestinationTime[] behavior) {
        caneBoss.myGameObject.SetActive(false);
        EnemyInfo enemyInfo = Instance.GetInfo(EnemyType.CaneBoss);
		caneBoss.damageAmount = enemyInfo.damageAmount;

		if(caneBoss.armor == null) {
			Debug.Log("cane boss armor null", caneBoss);
		} else if(enemyInfo.resistants == null) {
			Debug.Log("info resistances null", caneBoss);
		} else {
			caneBoss.armor.resistances = new int[enemyInfo.resistants.Length];
			for(int i = 0; i < enemyInfo.resistants.Length; i++) {
				caneBoss.armor.resistances[i] = enemyInfo.resistants[i];
			}
		}
		caneBoss.Activate();
        (caneBoss as CaneBossEnemy).SetLevel(level);
		caneBoss.SetBehavior(behavior);
	}

	void OnGUI () {
	}

	/// <summary>
	/// EnemyActivated and EnemyDeactivated are the only shown code that changes activeEnemies after
	/// Initialize. Adding the same enemy twice puts it in the list twice.
	/// </summary>
	public void EnemyActivated(Enemy enemy) {
		activeEnemies.Add(enemy);
	}
	
	/// <summary>
	/// Removes the enemy first, then notifies EnemySettings and the current gameplay, in that
	/// order.
	/// </summary>
	public void EnemyDeactivated(Enemy enemy) {
		activeEnemies.Remove(enemy);
		EnemySettings.Instance.EnemyDeactivated(enemy);
		GameplayController.Instance.CurrentGameplay.EnemyDeactivated(enemy);
	}
	
	/// <summary>
	/// A boss drops 3 to 5 coin bubbles, because integer Random.Range excludes 6, and each bubble
	/// is worth the full boss coin amount. A carrier drops its carried item instead of coins. Any
	/// other enemy drops one bubble, only when it is not for show and its coin value is above zero.
	/// The gameplay hears of the death in every case.
	/// </summary>
	public void EnemyDead(Enemy enemy) {
		if(enemy.IsBoss) {
			int coins = CoinsSettings.Instance.GetCoinsForEnemy(enemy.type);
			int  bubbleCount = Random.Range(3, 6);
            for(int i = 0; i < bubbleCount; i++) {
                GameplayController.Instance.SendCoinBubble(enemy.myTransform.position, coins);
            }
		} else if(enemy.type == EnemyType.Carrier) {
			CarrierEnemy carrierEnemy = enemy as CarrierEnemy;
			GameplayController.Instance.SendBubble(carrierEnemy.Item, carrierEnemy.ItemPosition, carrierEnemy.ItemCount);
        } else if(!enemy.IsForShow) {
			int coins = CoinsSettings.Instance.GetCoinsForEnemy(enemy.type);
			if(coins > 0) GameplayController.Instance.SendCoinBubble(enemy.myTransform.position, coins);
		}
		GameplayController.Instance.CurrentGameplay.EnemyIsDead(enemy);
	}
	
	/// <summary>
	/// everyDamage is split by the count of all active enemies and truncated to an int. The share
	/// is then applied only to enemies that can be hurt and are in view, with PosInScene above 0.
	/// For example, 100 over 3 enemies gives 33 each, and an invincible enemy still counts in the
	/// split.
	/// </summary>
	public void HurtAllEnemies(float everyDamage) {
				
		int damageToAll = (int)(everyDamage / activeEnemies.Count);
		
		for(int i = 0 ; i < activeEnemies.Count; i++) {
			if(!activeEnemies[i].IsInvincinle && activeEnemies[i].IsAlive && activeEnemies[i].PosInScene > 0) {
				activeEnemies[i].Damage(damageToAll);
			}
		}
		
	}

	//Enemiy in scene bubble
	public void HurtAllEnemies (float everyDamage, Vector3 position, float range) {
		// Only vulnerable, alive enemies with PosInScene above 1 - range share the damage. A range
		// of 0.3 keeps those above 0.7. The share is truncated, so 50 over 3 enemies gives 16
		// each.
		List<Enemy> ennemiesInScene = new List<Enemy>();

		for(int i = 0 ; i < activeEnemies.Count; i++) {
			if(!activeEnemies[i].IsInvincinle && activeEnemies[i].IsAlive && activeEnemies[i].PosInScene > (1.0f - range)) {
				ennemiesInScene.Add (activeEnemies[i]);
			}
		}
		
		int damageToAll = (int)(everyDamage / ennemiesInScene.Count);
		for(int j = 0 ; j < ennemiesInScene.Count; j++) {
			ennemiesInScene[j].Damage(damageToAll);
		}
		
	}
	
	/// <summary>
	/// Affects only alive enemies already in view, and hands each of them the TNT position.
	/// </summary>
	public void KillAllEnemiesByTNT(Vector3 tntPosition) {
		for(int i = 0 ; i < activeEnemies.Count; i++) {
			if(activeEnemies[i].IsAlive && activeEnemies[i].PosInScene > 0) {
				activeEnemies[i].GotKilledByTNT(tntPosition);
			}
		}		
	}
	
	/// <summary>
	/// Like the TNT version, this calls Die only on alive enemies with PosInScene above 0.
	/// </summary>
	public void KillAllEnemies() {
		for(int i = 0 ; i < activeEnemies.Count; i++) {
			if(activeEnemies[i].IsAlive && activeEnemies[i].PosInScene > 0) {
                    activeEnemies[i].Die();
			}
		}
	}
	
	/// <summary>
	/// The list is walked in order. A boss met before the walk stops returns false at once, and the
	/// walk stops at the first alive non-carrier enemy. If that enemy is off screen (PosInScene 0
	/// or below) and not already hurrying in, GoToScreenFast is called on it. The result is true
	/// only when no alive non-carrier enemy was found, so a list holding only dead enemies and
	/// carriers counts as empty.
	/// </summary>
	public bool IsSceneEmpty() {
		if(activeEnemies.Count == 0) return true;
		bool hasEnemy = false;
		bool isInScene = false;
		bool isGoingToScreen = false;
		int firstEnemyIndex = -1;
		for(int i = 0 ; i < activeEnemies.Count; i++) {
			if(activeEnemies[i].IsBoss) {
				return false;
			}
			if(activeEnemies[i].IsAlive && activeEnemies[i].type != EnemyType.Carrier) {
				if(activeEnemies[i].PosInScene > 0) {
					isInScene = true;
				} else if(activeEnemies[i].IsGoingToScreenFast) {
					isGoingToScreen = true;
				}
				firstEnemyIndex = i;
				hasEnemy = true;
				break;
			}
		}
		if(hasEnemy && !isInScene && !isGoingToScreen && !activeEnemies[firstEnemyIndex].IsBoss) {
			activeEnemies[firstEnemyIndex].GoToScreenFast();
        }
		return !hasEnemy;
	}

	/// <summary>
	/// Forwards the finished hit to the current gameplay.
	/// </summary>
	public void EnemyHitDone (Enemy enemy) {
		GameplayController.Instance.CurrentGameplay.EnemyHitDone(enemy);
	}

	/// <summary>
	/// Counts list entries, which can include enemies that are no longer alive.
	/// </summary>
	public int GetActiveEnemiesCount () {
		return activeEnemies.Count;
	}

	/// <summary>
	/// Counts only entries whose IsAlive is true, so the result can be smaller than
	/// GetActiveEnemiesCount.
	/// </summary>
	public int GetAliveEnemiesCount () {

		int aliveEnemyCount = 0;
		for(int i = 0 ; i < activeEnemies.Count; i++) {
			if(activeEnemies[i].IsAlive) {
                aliveEnemyCount ++;
			}
		}
		return aliveEnemyCount;
	}
	
}
