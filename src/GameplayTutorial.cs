/*
 * Drives a scripted tutorial split into stages (Level) and steps within each stage (InnerLevel).
 * LevelChanged routes the current stage to one of the LevelN methods, which switch on InnerLevel
 * to spawn tuned enemies, place the hand pointer and dialog box, and lock or unlock colliders.
 * Progress comes from the event overrides, enemy-reach callbacks, dialog skips and timed
 * GoToNextInnerLevelAfter calls, each bumping InnerLevel or Level only at the step it expects.
 * UpdateGameplay runs per frame to repeat hint taps and poll conditions such as a jammed gun or a
 * slowed cart.
 */
using UnityEngine;
using System.Collections;
using SytaVel;

public class GameplayTutorial : TutorialBase
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so Instance is null whenever no tutorial object
	/// exists.
	/// </summary>
	private static GameplayTutorial _instance;

	/// <summary>
	/// Reference time for hints: UpdateGameplay shows a hand tap once more than 3 s have passed
	/// since it, so handlers move it back to hint sooner or ahead to hint later.
	/// </summary>
	private float sendEnemyTime;
	/// <summary>
	/// Selects the next hint UpdateGameplay shows in stages 1 to 3; selection and kill events step
	/// it forward.
	/// </summary>
	private int showHandLevel;
	private int personIndex;

	public static GameplayTutorial Instance
	{
		get
		{
			return _instance;
		}
	}

	private void Awake()
	{
		_instance = this;
	}

	private void OnDestroy()
	{
		_instance = null;
	}

	protected override void DialogueBoxSkipped()
	{
		InnerLevel++;
	}

	protected override void Init()
	{
		// Three slots, matching the largest SendEnemiesWithDelay call here (stage 5 sends three).
		currentEnemies = new Enemy[3];
		StopLookingForEnemies();

		SetDuobleTapAllowed(false);

		// The HUD starts stripped; stages 4 and 5 turn cover and horse-rush visibility back on
		// through Informations.
		HUD.Instance.CoverVisible = false;
		HUD.Instance.HealthVisible = false;
		HUD.Instance.HorseRushVisible = false;
		HUD.Instance.TNTVisible = false;
		HUD.Instance.TurboVisible = false;

		SetLockPlayer(true);
		SetLockEnemies(true);

		SetGunJamEnabled(false);
	}

	protected override void LateInit()
	{
	}

	protected override void LevelChanged()
	{
		hand.Deactivate();
		dialogBox.Deactivate();

		// Stages 1 and 2 share one script, so the single-enemy drill plays twice; stage 7 ends the
		// tutorial.
		switch (Level)
		{
			case 0: Level0();
				break;
			case 1:
			case 2: Level1And2();
				break;
			case 3: Level3();
				break;
			case 4: Level4();
				break;
			case 5: Level5();
				break;
			case 6: Level6();
				break;
			case 7: TutorialFinished();
				break;
		}
	}

	void Level6()
	{
		switch (InnerLevel)
		{
			case 0:
				// Tag 100 matches no branch in SendEnemiesWithDelay, so these show enemies get no
				// tutorial destinations from it.
				StartCoroutine(SendEnemiesWithDelay(2, 0.5f, 100, true));
				GoToNextInnerLevelAfter(2.75f);
				break;
			case 1: dialogBox.SetPosition(AnchorPoint.MiddleCenter, UIManager.Instance.cameraTransform.position, true);
				dialogBox.Activate(Localization.GetText(Strings.Woooow_Did_you_see_that));
				break;
			case 2: dialogBox.Activate(Localization.GetText(Strings.They_are_going_to_ambush_us_from_front));
				break;
			// Step 3 waits for a tap on the alarm; CameraGoesForward then sends forward enemies
			// and schedules step 4.
			case 3: UIManager.Instance.alarm.Activate(-1);
				dialogBox.SetPosition(AnchorPoint.MiddleRight, UIManager.Instance.alarm.moveTo.TargetTransform.position - new Vector3(60, 30), true);
				dialogBox.Activate(Localization.GetText(Strings.Tap_on_the_danger_sign_to_see_the_danger_in_front));
				dialogBox.WaitForAnAction();
				hand.Tap(true, UIManager.Instance.alarm.moveTo.TargetTransform.position);
				SetLockPlayer(true);
				break;
			// From step 4, UpdateGameplay points the hand at active TNT markers once SpeedScale is
			// 0.55 or below; EnemyForwardIsDead restores full speed and CameraGetBack moves on
			// after 1 s.
			case 4: Cart.Instance.SetSpeedScale(0, 3.5f);
				dialogBox.SetPosition(AnchorPoint.BottomLeft, HeroController.Instance.hero[0].myTransform.position + new Vector3(10, 0));
				dialogBox.Activate(Localization.GetText(Strings.Tap_on_the_TNT_barrels), DialogBoxSkipState.Waiting);
				break;
			case 5: dialogBox.SetPosition(AnchorPoint.MiddleCenter, UIManager.Instance.cameraTransform.position, true);
				dialogBox.Activate(Localization.GetText(Strings.Congratulations));
				break;
			case 6: dialogBox.Activate(Localization.GetText(Strings.You_survived_another_day_in_wild_west));
				break;
			case 7: Level++;
				break;
		}
	}

	void Level5()
	{
		switch (InnerLevel)
		{
			case 0: SetLockPlayer(true);
				SetLockEnemies(true);
				StartCoroutine(SendEnemiesWithDelay(3, 0.5f, 1, false));
				// StartCoroutine runs the coroutine up to its first yield before returning, so
				// currentEnemies[0] is already assigned here; reaching 0.8 advances to step 1.
				currentEnemies[0].TellWhenYouReached(0.8f, EnemyReached);
				break;
			case 1: dialogBox.SetPosition(AnchorPoint.MiddleRight, Cart.Instance.heroPlaceTransforms[0].position + new Vector3(-40, 0));
				dialogBox.Activate(Localization.GetText(Strings.They_are_ganging_up_on_you));
				break;
			// Step 2 reveals horse rush and waits for the lead enemy to reach 0.3; SpeedEnded
			// re-prompts if the player lets go during this step.
			case 2: Informations.Instance.HorseRushVisible = true;
				StartCoroutine(SetDialogueBoxAfter(1));
				HUD.Instance.ShowHorseBackLight();
				currentEnemies[0].TellWhenYouReached(0.3f, EnemyReached);
				break;
			case 3: HUD.Instance.HorseRushEnable = false;
				HUD.Instance.HideHorseBackLight();
				// After 4 s step 4 jams the gun, and UpdateGameplay keeps calling GunJam in step 4
				// until IsGunJammed is true, then advances.
				LookForEnemiesAgain();
				GoToNextInnerLevelAfter(4);
				break;
			case 4: HeroController.Instance.hero[0].GunJam();
				break;
			// The jam sign's collider stays off while this explanation shows, so taps cannot unjam
			// the gun before step 6 asks for it.
			case 5: UIManager.Instance.gunjamSigns[0].myCollider.enabled = false;
				dialogBox.SetPosition(AnchorPoint.MiddleRight, Cart.Instance.heroPlaceTransforms[0].position + new Vector3(-70, 0));
				dialogBox.Activate(Localization.GetText(Strings.Oh_Johnnys_gun_jammed));
				break;
			case 6:
				{
					UIManager.Instance.gunjamSigns[0].myCollider.enabled = true;
					dialogBox.Activate(Localization.GetText(Strings.Tap_on_him_repeatedly_to_unjam_it), DialogBoxSkipState.CloseWithoutFiringEvent);
					StartCoroutine(TapAfter(1.5f));
					break;
				}
			// Step 7 has no case: HeroGunUnJammed moves 6 to 7, and EnemyIsDead moves 7 to 8 once
			// no enemies are reported alive.
			case 8:
				{
					HUD.Instance.HorseRushEnable = false;
					dialogBox.SetPosition(AnchorPoint.MiddleRight, Cart.Instance.heroPlaceTransforms[0].position + new Vector3(-40, 0));
					dialogBox.Activate(Localization.GetText(Strings.Johnny_can_fight_enemies_automatically_while_you_are_handling_other_things));
					break;
				}
			case 9: GoToNextInnerLevelAfter(1);
				break;
			case 10: Level++;
				break;
		}
	}

	private IEnumerator TapAfter(float delay)
	{
		yield return new WaitForSeconds(delay);
		hand.Tap(Cart.Instance.heroPlaceTransforms[0].position + new Vector3(5, 10));
	}

	void Level4()
	{
		switch (InnerLevel)
		{
			// Every resistance is set to 10 (the later drills use 5), and Refresh is called after
			// the edit.
			case 0: currentEnemies[0] = EnemyController.Instance.SendEnemy(EnemyType.Runner, 0);
				for (int i = 0; i < currentEnemies[0].armor.resistances.Length; i++)
				{
					currentEnemies[0].armor.resistances[i] = 10;
				}
				currentEnemies[0].armor.Refresh();
				// Touches stay locked while the enemy walks in; step 1 unlocks them once it
				// reaches position 1.
				GameplayController.Instance.SetLockTouched(true);
				currentEnemies[0].SetDestinationsForTutorial(new DestinationTime(0.2f, 0.65f),
					new DestinationTime(1f, 1.5f));

				currentEnemies[0].TellWhenYouReached(1, EnemyReached);
				break;
			case 1: currentEnemies[0].ShowAttackSignForTutorial();
				dialogBox.SetPosition(AnchorPoint.MiddleLeft, currentEnemies[0].myTransform.position + new Vector3(60, 0));
				dialogBox.Activate(Localization.GetText(Strings.Do_you_see_that_red_exclamation_mark_on_his_head));
				SetLockPlayer(true);
				SetLockEnemies(true);
				GameplayController.Instance.SetLockTouched(false);
				break;
			case 2: dialogBox.Activate(Localization.GetText(Strings.That_means_he_is_about_to_attack));
				break;
			// Step 3 reveals cover; InCover advances to 4 and makes the enemy hit, and
			// EnemyHitDone then advances to 5 and disables cover.
			case 3: Informations.Instance.CoverVisible = true;
				StartCoroutine(SetDialogueBoxAfter(1));
				HUD.Instance.ShowCoverBackLight();
				break;
			case 4:
				// 	handled in EnemyHitDone
				break;
			case 5: dialogBox.SetPosition(AnchorPoint.MiddleCenter, UIManager.Instance.cameraTransform.position, true);
				dialogBox.Activate(Localization.GetText(Strings.Good_Job));
				HUD.Instance.HideCoverBackLight();
				break;
			case 6: dialogBox.Activate(Localization.GetText(Strings.Now_Finish_him));
				break;
			// Step 7 frees hero and enemy; UpdateGameplay hints until the hero has a target, then
			// relocks both and advances to 8, and the kill moves to 9.
			case 7: SetLockPlayer(false);
				SetLockEnemies(false);
				break;
			case 8: //  found in EnemyIsDead
				break;
			case 9: dialogBox.Activate(Localization.GetText(Strings.Great));
				break;
			case 10: dialogBox.SetPosition(AnchorPoint.BottomCenter, HUD.Instance.coverBar.transform.position + new Vector3(0, 20), true);
				dialogBox.Activate(Localization.GetText(Strings.Shield_meter_recharges_gradually));
				break;
			case 11: Level++;
				break;
			case 12: Level++;
				break;
		}
	}

	/// <summary>
	/// Shows the hold-to-use prompt for cover in stage 4 or speed in stage 5; the stage is read
	/// after the wait, so in any other stage nothing appears.
	/// </summary>
	IEnumerator SetDialogueBoxAfter(float delay)
	{
		yield return new WaitForSeconds(delay);
		if (Level == 4)
		{
			dialogBox.SetPosition(AnchorPoint.BottomCenter, HUD.Instance.coverBar.transform.position + new Vector3(0, 20), true);
			dialogBox.Activate(Localization.GetText(Strings.Hold_the_shield_icon_to_defend_yourself_against_the_enemy));
			dialogBox.WaitForAnAction();
		}
		else if (Level == 5)
		{
			dialogBox.SetPosition(AnchorPoint.BottomLeft, HUD.Instance.horseBar.transform.position + new Vector3(-20, 20), true);
			dialogBox.Activate(Localization.GetText(Strings.Boost_your_speed_by_holding_the_speed_icon));
			dialogBox.WaitForAnAction();
		}
	}

	void Level0()
	{
		switch (InnerLevel)
		{
			case 0: currentEnemies[0] = EnemyController.Instance.SendEnemy(EnemyType.Runner, 0);
				for (int i = 0; i < currentEnemies[0].armor.resistances.Length; i++)
				{
					currentEnemies[0].armor.resistances[i] = 10;
				}
				currentEnemies[0].armor.Refresh();

				currentEnemies[0].SetDestinationsForTutorial(new DestinationTime(0.2f, 0.65f),
					new DestinationTime(0.65f, 1f));

				// Reaching 0.3 moves to step 1, where the enemy is held running in place.
				currentEnemies[0].TellWhenYouReached(0.3f, EnemyReached);
				break;
			case 1: currentEnemies[0].RunInPlace();
				hand.Tap(Cart.Instance.heroPlaceTransforms[0].position + new Vector3(5, 10));

				dialogBox.SetPosition(AnchorPoint.MiddleRight, Cart.Instance.heroPlaceTransforms[0].position + new Vector3(-40, 0));
				dialogBox.Activate(Localization.GetText(Strings.Tap_on_your_hero_to_select));
				dialogBox.WaitForAnAction();

				// HeroSelected relocks the hero and advances to step 2; EnemySelected then
				// advances to 3 and locks touches, and the kill in step 3 leads to step 4.
				SetLockPlayer(false);
				break;
			case 2: hand.Tap(currentEnemies[0].myTransform, new Vector3(-15, 30));
				dialogBox.SetPosition(AnchorPoint.MiddleLeft, currentEnemies[0].myTransform.position + new Vector3(40, 0));
				dialogBox.Activate(Localization.GetText(Strings.Now_Tap_on_the_vicous_enemy));
				dialogBox.WaitForAnAction();
				break;
			// The dialog sits midway between the first hero's place and the enemy; places at x 0
			// and 200 give x 100.
			case 4: Vector3 position = (Cart.Instance.heroPlaceTransforms[0].position + currentEnemies[0].myTransform.position) / 2;
				dialogBox.SetPosition(AnchorPoint.MiddleCenter, position);
				dialogBox.Activate(Localization.GetText(Strings.Johnny_will_automatically_shoot_him_until_the_enemy_is_eliminated));
				SetLockPlayer(true);
				break;
			case 5: Level++;
				break;
		}
	}

	void Level1And2()
	{
		switch (InnerLevel)
		{
			// EnemyIsDead moves to step 1, which advances the stage, so stages 1 and 2 each end
			// after a single kill.
			case 0: GameplayController.Instance.SetLockTouched(false);
				SetLockPlayer(false);
				currentEnemies[0] = EnemyController.Instance.SendEnemy(EnemyType.Runner, 0);
				// Starts the hint clock with showHandLevel 0, so after 3 s UpdateGameplay taps the
				// hero.
				sendEnemyTime = Time.time;
				showHandLevel = 0;
				for (int i = 0; i < currentEnemies[0].armor.resistances.Length; i++)
				{
					currentEnemies[0].armor.resistances[i] = 5;
				}
				currentEnemies[0].armor.Refresh();

				currentEnemies[0].SetDestinationsForTutorial(new DestinationTime(0.2f, 0.65f),
					new DestinationTime(0.65f, 1f));
				break;
			case 1: Level++;
				break;
		}
	}

	void Level3()
	{
		switch (InnerLevel)
		{
			// Each kill bumps InnerLevel, so the second kill reaches step 2 and ends the stage.
			case 0: StartCoroutine(SendEnemiesWithDelay(2, 0.5f, 0, false));
				break;
			case 2: Level++;
				break;
		}
	}

	/// <summary>
	/// Each pass spawns one enemy, sets its resistances to 5, waits 0.05 s, assigns tag 0 or tag 1
	/// paths by index, then waits waitTime; with 3 and 0.5 s spawns land near 0, 0.55 and 1.1 s.
	/// number must not exceed the three slots of currentEnemies.
	/// </summary>
	IEnumerator SendEnemiesWithDelay(int number, float waitTime, int tag, bool show)
	{
		sendEnemyTime = Time.time;
		showHandLevel = 0;

		for (int j = 0; j < number; j++)
		{
			if (show)
			{
				currentEnemies[j] = EnemyController.Instance.SendEnemyForShow();
			}
			else
			{
				currentEnemies[j] = EnemyController.Instance.SendEnemy(EnemyType.Runner, 0);
			}
			for (int i = 0; i < currentEnemies[j].armor.resistances.Length; i++)
			{
				currentEnemies[j].armor.resistances[i] = 5;
			}
			currentEnemies[j].armor.Refresh();

			yield return new WaitForSeconds(0.05f);

			if (tag == 0)
			{
				if (j == 0)
				{
					currentEnemies[j].SetDestinationsForTutorial(new DestinationTime(0.2f, 0.65f),
						new DestinationTime(0.65f, 1.5f));
				}
				else if (j == 1)
				{
					currentEnemies[j].SetDestinationsForTutorial(new DestinationTime(0.2f, 0.8f),
						new DestinationTime(0.55f, 1.5f));
				}
			}
			else if (tag == 1)
			{
				if (j == 0)
				{
					currentEnemies[j].SetDestinationsForTutorial(new DestinationTime(0.2f, 0.65f),
							new DestinationTime(1, 1.5f));
				}
				else if (j == 1)
				{
					currentEnemies[j].SetDestinationsForTutorial(new DestinationTime(0.2f, 0.8f),
						new DestinationTime(0.95f, 1.6f));
				}
				else
				{
					currentEnemies[j].SetDestinationsForTutorial(new DestinationTime(0.2f, 0.7f),
						new DestinationTime(1.05f, 1.2f));
				}
			}

			yield return new WaitForSeconds(waitTime);
		}

	}

	/// <summary>
	/// HeroSelected relocks on every selection, so each step that wants a hero tap unlocks again.
	/// </summary>
	void SetLockPlayer(bool locked)
	{
		HeroController.Instance.hero[0].myCollider.enabled = !locked;
	}

	/// <summary>
	/// Skips empty slots, so it works before all three enemies exist.
	/// </summary>
	void SetLockEnemies(bool locked)
	{
		for (int i = 0; i < currentEnemies.Length; i++)
		{
			if (currentEnemies[i] != null)
			{
				currentEnemies[i].myCollider.enabled = !locked;
			}
		}
	}

	void SetLockUI(bool locked)
	{
		HUD.Instance.coverBar.myCollider.enabled = !locked;
		HUD.Instance.horseBar.myCollider.enabled = !locked;
	}

	[ContextMenu("skip")]
	public void Skip()
	{
	}

	protected override void UpdateGameplay()
	{
		switch (Level)
		{
			case 0:
				break;
			case 1:
			case 2:
				// The hand taps the hero at showHandLevel 0 or the enemy at 1; at 2, set by
				// EnemySelected, no hint is shown.
				if (!hand.IsActive && Time.time - sendEnemyTime > 3)
				{
					if (showHandLevel == 0)
					{
						hand.Tap(Cart.Instance.heroPlaceTransforms[0],
							new Vector3(0, 10));
					}
					else if (showHandLevel == 1)
					{
						hand.Tap(currentEnemies[0].myTransform, new Vector3(-20, 30));
					}
				}
				break;
			case 3:
				// Hints cycle hero, enemy, hero, enemy: HeroSelected moves 0 to 1 and 2 to 3,
				// EnemySelected moves 1 to 2 and 3 to 4, where hints stop.
				if (!hand.IsActive && Time.time - sendEnemyTime > 3)
				{
					switch (showHandLevel)
					{
						case 0: SetLockPlayer(false);
							hand.Tap(Cart.Instance.heroPlaceTransforms[0],
								new Vector3(5, 10));
							break;
						case 1: hand.Tap(currentEnemies[0].myTransform, new Vector3(-15, 30));
							break;
						case 2: SetLockPlayer(false);
							hand.Tap(Cart.Instance.heroPlaceTransforms[0],
								new Vector3(5, 10));
							break;
						case 3:
							if (currentEnemies[1].IsAlive)
							{
								hand.Tap(currentEnemies[1].myTransform, new Vector3(-15, 30));
							}
							else
							{
								hand.Tap(currentEnemies[0].myTransform, new Vector3(-15, 30));
							}
							break;
					}
				}
				break;
			case 4:
				if (InnerLevel == 7)
				{
					if (!HeroController.Instance.hero[0].HasTargetEnemy)
					{
						// Until the hero is selected, the hand is re-tapped each frame on its
						// place; once selected, it points at the enemy only if no tap is already
						// showing.
						if (!UIManager.Instance.IsHeroSelected(HeroController.Instance.hero[0]))
						{
							hand.Tap(Cart.Instance.heroPlaceTransforms[0].position + new Vector3(5, 10));
						}
						else
						{
							if (!hand.IsActive)
							{
								hand.Tap(currentEnemies[0].myTransform,
									new Vector3(-15, 30));
							}
						}

					}
					else
					{
						hand.Deactivate();
						SetLockPlayer(true);
						SetLockEnemies(true);
						InnerLevel++;
					}
				}
				break;
			case 5: if (InnerLevel == 4)
				{
					if (HeroController.Instance.hero[0].IsGunJammed)
					{
						InnerLevel++;
					}
					else
					{
						HeroController.Instance.hero[0].GunJam();
					}
				}
				break;
			case 6: if (InnerLevel == 4)
				{
					// The marker is remembered so the hand is placed once; when it goes inactive
					// or starts exploding the hand is cleared and a later frame can pick another
					// marker.
					if (Cart.Instance.SpeedScale <= 0.55f)
					{
						if (currentMarker == null)
						{
							currentMarker = TNTMarkerPool.Instance.GetFirstActiveTNTMarkerIfAny();
							if (currentMarker != null)
							{
								hand.Tap(currentMarker.myTransform, new Vector3(3, -10));
							}
						}
						else
						{
							if (!currentMarker.IsActive || currentMarker.IsExploding)
							{
								hand.Deactivate();
								currentMarker = null;
							}
						}
					}
				}
				break;
		}
	}

	private TNTMarker currentMarker;

	/// <summary>
	/// Caps the tutorial at five Runners and allows no other enemy type.
	/// </summary>
	public override int GetMaxNumberOfEnemy(EnemyType enemyType)
	{
		switch (enemyType)
		{
			case EnemyType.Runner: return 5;
		}
		return 0;
	}

	#region Events

	/// <summary>
	/// In stage 1 or 2 the hint clock is set 2.5 s back, so the enemy hint follows 0.5 s later; in
	/// stage 3 it is set 2 s back, so the hint follows 1 s later.
	/// </summary>
	public override void HeroSelected(Hero hero)
	{
		SetLockPlayer(true);
		switch (Level)
		{
			case 0:
				switch (InnerLevel)
				{
					case 1: InnerLevel++;
						break;
				}
				break;
			case 1:
			case 2:
				sendEnemyTime = Time.time - 2.5f;
				showHandLevel = 1;
				hand.Deactivate();
				break;
			case 3:
				if (showHandLevel == 0 || showHandLevel == 2)
				{
					showHandLevel++;
					hand.Deactivate();
					sendEnemyTime = Time.time - 2;
				}
				break;
			case 4:
				if (InnerLevel == 7)
				{
					hand.Deactivate();
				}
				break;
		}
	}

	/// <summary>
	/// Callback given to TellWhenYouReached; it advances only from stage 0 step 0, stage 4 step 0
	/// and stage 5 steps 0 and 2.
	/// </summary>
	public void EnemyReached(Enemy enemy, float pos)
	{
		if (Level == 0 && InnerLevel == 0)
		{
			InnerLevel++;
		}
		if (Level == 4 && InnerLevel == 0)
		{
			InnerLevel++;
		}
		if (Level == 5)
		{
			if (InnerLevel == 0 || InnerLevel == 2)
			{
				InnerLevel++;
			}
		}
	}

	public override void EnemySelected(Enemy enemy)
	{
		switch (Level)
		{
			case 0:
				switch (InnerLevel)
				{
					case 2: InnerLevel++;
						GameplayController.Instance.SetLockTouched(true);
						break;
				}
				break;
			case 1:
			case 2:
				showHandLevel = 2;
				hand.Deactivate();
				break;
			case 3:
				if (showHandLevel == 1 || showHandLevel == 3)
				{
					showHandLevel++;
					hand.Deactivate();
					// Moving the clock 10 s ahead delays the next hint to 13 s after the
					// selection.
					sendEnemyTime = Time.time + 10;
				}
				break;
		}
	}

	public override void EnemyIsDead(Enemy enemy)
	{
		switch (Level)
		{
			case 0:
				if (InnerLevel == 3)
				{
					InnerLevel++;
				}
				break;
			case 1:
			case 2: InnerLevel++;
				break;
			case 3:
				// Setting the clock 2 s back brings the hero hint for the second enemy 1 s after
				// the kill.
				sendEnemyTime = Time.time - 2;
				InnerLevel++;
				break;
			case 4: if (InnerLevel == 8)
				{
					InnerLevel++;
				}
				break;
			// Advances only when no enemies are reported alive.
			case 5: if (InnerLevel == 7 && EnemyController.Instance.GetAliveEnemiesCount() == 0)
				{
					InnerLevel++;
				}
				break;
		}
	}

	public override void InCover()
	{
		if (Level == 4 && InnerLevel == 3)
		{
			InnerLevel++;
			// Forces the enemy's attack once the player is in cover; its EnemyHitDone then closes
			// step 4.
			currentEnemies[0].Hit();
		}
	}

	public override void EnemyHitDone(Enemy enemy)
	{
		if (Level == 4 && InnerLevel == 4)
		{
			InnerLevel++;
			HUD.Instance.CoverEnable = false;
		}
	}

	public override void SpeedStarted()
	{

	}

	public override void SpeedEnded()
	{
		if (Level == 5 && InnerLevel == 2)
		{
			dialogBox.Activate(Localization.GetText(Strings.Hold_It));
		}
	}

	public override void CameraGoesForward()
	{
		if (Level == 6 && InnerLevel == 3)
		{
			hand.Deactivate();
			dialogBox.Deactivate();
			// Sends forward enemies with a count argument of 1 and moves to step 4 after 0.75 s.
			EnemyForwardController.Instance.SendGeneralEnemies(1);
			GoToNextInnerLevelAfter(0.75f);
		}
	}

	public override void CameraGetBack()
	{
		if (Level == 6 && InnerLevel == 4)
		{
			GoToNextInnerLevelAfter(1);
		}
	}

	public override void EnemyForwardIsDead(EnemyForward enemy, bool byUser)
	{
		if (Level == 6 && InnerLevel == 4)
		{
			// Killing the forward enemy restores the cart speed scale that step 4 lowered.
			Cart.Instance.SetSpeedScale(1, 1);
			dialogBox.Deactivate();
		}
	}

	public override void HeroGunUnJammed(Hero hero)
	{
		if (Level == 5 && InnerLevel == 6)
		{
			InnerLevel++;
		}
	}
	#endregion
}
