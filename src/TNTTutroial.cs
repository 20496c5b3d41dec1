/*
 * Runs the TNT tutorial as a two-counter state machine. Every assignment to Level or InnerLevel
 * from TutorialBase calls LevelChanged. LevelChanged dispatches to Level012 for the three practice
 * rounds (Level 0–2), to Level3 for the buying sequence, or, at Level 4, restores the TNT slot and
 * ends the tutorial. Steps advance through game callbacks (EnemyReached, TNTReleased,
 * EnemyDeactivated, TryToBuyTNT, TNTBought), skipped dialogs or delayed GoToNextInnerLevelAfter
 * calls, each guarded by the exact Level/InnerLevel pair it belongs to. The coroutines started
 * from a step recheck InnerLevel after waiting before they point the hand, so a step that has
 * already moved on is left alone.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SytaVel;
using UnityEngine;

public class TNTTutroial : TutorialBase
{
    float sendEnemyTime;


    /// <summary>
    /// Called through TutorialBase when the dialog box is skipped. Rounds 0–2 never advance this
    /// way. In Level 3 a skip advances every step except two: step 3 waits for TryToBuyTNT, and
    /// step 7 has its own 6 s timer.
    /// </summary>
    protected override void DialogueBoxSkipped()
    {
        if (Level < 3) return;
        if (InnerLevel != 3 && InnerLevel != 7)
            Skip();
    }

    /// <summary>
    /// Runs once from TutorialBase.Start, before LateInit. The array must exist before
    /// SetLockEnemies iterates it, and it holds one slot per enemy sent, so SendEnemiesWithDelay
    /// can send at most 8.
    /// </summary>
    protected override void Init()
    {
        currentEnemies = new Enemy[8];
        StopLookingForEnemies();
        SetDuobleTapAllowed(false);
        SetLockPlayer(true);
        SetLockEnemies(true);

        HUD.Instance.TNTVisible = false;
        HUD.Instance.TurboVisible = false;

        // The slot gets 3 barrels without saving. Levels 0–2 each wait for one TNT release, three
        // in all, and Level 3 then tells the player they have run out. Level 4 turns saving back
        // on and resets the slot to the default.
        HUD.Instance.tntSlot.DontSave = true;
        HUD.Instance.tntSlot.Remaining = 3;
    }


    protected override void LateInit()
    {
        HUD.Instance.HorseRushEnable = false;
        HUD.Instance.CoverEnable = false;
    }

    /// <summary>
    /// Re-entered on every Level or InnerLevel assignment, so the hand and dialog are cleared first
    /// and each step starts from a blank overlay. Level 4 is reached from step 11 of Level3.
    /// </summary>
    protected override void LevelChanged()
    {
        hand.Deactivate();
        dialogBox.Deactivate();
        switch (Level)
        {
            case 0:
            case 1:
            case 2:
                Level012();
                break;

            case 3:
                Level3();
                break;
            case 4:

                HUD.Instance.tntSlot.DontSave = false;
                HUD.Instance.tntSlot.Set(GameplaySettings.Instance.defaultTNT);
                Informations.Instance.TNTTutorialDone = true;
                TutorialFinished();
                break;
        }

    }

    /// <summary>
    /// In each practice round, step 0 sends 8 enemies and waits for the last one to reach its mark,
    /// and step 1 asks for a TNT release. Step 2 waits for the field to clear. Step 3 falls to
    /// default, which increments Level and so re-enters LevelChanged with InnerLevel reset to 0.
    /// </summary>
    void Level012()
    {
        switch (InnerLevel)
        {
            case 0:
                StartCoroutine(SendEnemiesWithDelay(8, 0.25f, 0, false));
                break;
            case 1:
                // Only the first round reveals the TNT icon and disables its add button; later
                // rounds keep that HUD state.
                if (Level == 0)
                {
                    HUD.Instance.TNTVisible = true;

                    HUD.Instance.tntSlot.SetAddButtonEnable(false);
                }

                // Aims the hand at the TNT slot on the HUD; the delayed coroutine aims it there
                // again 1 s later, with the dialog.
                hand.Tap(true, HUD.Instance.tntSlot.myTransform.position + new Vector3(0,0));
                StartCoroutine(ShowDialogBoxAfter(1f));
                break;
            case 2:
                // TNT is switched off while the round waits; EnemyDeactivated moves on once no
                // enemies are active.
                HUD.Instance.TNTEnable = false;
                break;
            default:
                {
                    Level++;
                    break;
                }
        }
    }




    /// <summary>
    /// Only the practice rounds advance on an empty field. For example, after the eighth enemy of
    /// round 1 is deactivated the active count is 0, and step 3 follows 0.5 s later.
    /// </summary>
    public override void EnemyDeactivated(Enemy enemy)
    {
        if (Level < 3 && InnerLevel == 2 && EnemyController.Instance.GetActiveEnemiesCount() == 0)
            GoToNextInnerLevelAfter(0.5f);
    }


    /// <summary>
    /// Steps 1–2 explain the empty slot and step 3 points at the plus button until TryToBuyTNT.
    /// Step 4 opens the free offer until TNTBought, and steps 5–6 ask for one release. Step 7 waits
    /// 6 s, steps 8–9 are closing dialogs advanced by skipping, step 10 pauses and step 11 moves to
    /// Level 4.
    /// </summary>
    void Level3()
    {
        switch (InnerLevel)
        {
            case 0:
                StartCoroutine(SendEnemiesWithDelay(8, 0.25f, 0, false));
                break;
            case 1:
                HUD.Instance.TNTEnable = false;
                HUD.Instance.tntSlot.SetAddButtonEnable(false);

                // Anchored bottom-right, 20 units above the TNT slot; steps 2 and 3 set no
                // position of their own.
                dialogBox.SetPosition(AnchorPoint.BottomRight, HUD.Instance.tntSlot.myTransform.position + new Vector3(0, 20), true);
                dialogBox.Activate(Localization.GetText(Strings.Oh_You_ran_out_of_TNT_barrels));
                break;
            case 2:
                dialogBox.Activate(Localization.GetText(Strings.Dont_worry_You_can_always_buy_some));
                break;
            case 3:
                // DialogueBoxSkipped excludes step 3, so this step advances only through
                // TryToBuyTNT.
                dialogBox.Activate(Localization.GetText(Strings.Just_tap_on_the_green_plus_sign), DialogBoxSkipState.Waiting);
                hand.Tap(true, HUD.Instance.tntSlot.plusButton.transform.position);
                HUD.Instance.tntSlot.SetAddButtonEnable(true);
                break;

            case 4:
                // The plus button is switched off again as soon as the buy attempt arrives; the
                // coroutine then stages the free offer.
                HUD.Instance.tntSlot.SetAddButtonEnable(false);
                StartCoroutine(SetCoinRequestWindowIn(0.1f));

                break;

            case 5:
                dialogBox.SetPosition(AnchorPoint.BottomCenter, HUD.Instance.tntSlot.myTransform.position + new Vector3(0, 20), true);
                dialogBox.Activate(Localization.GetText(Strings.Good));
                break;

            case 6:
                hand.Tap(true, HUD.Instance.tntSlot.myTransform.position + new Vector3(0,0));
                HUD.Instance.TNTEnable = true;
                break;

            case 7:
                HUD.Instance.TNTEnable = false;
                // Unlike rounds 0–2, this step does not wait for the field to clear; it gives the
                // barrel 6 s and then moves on.
                GoToNextInnerLevelAfter(6f);
                break;
            case 8:
                dialogBox.Activate(Localization.GetText(Strings.Dynamites_are_hard_to_get));
                break;
            case 9:
                dialogBox.Activate(Localization.GetText(Strings.Use_them_wisely));
                break;

            case 10:
                // Shows nothing and only delays the finish by 1 s.
                GoToNextInnerLevelAfter(1f);
                break;
            case 11:
                {
                    Level++;
                    break;
                }
        }
    }
    IEnumerator ShowHandIn(float wait)
    {
        yield return new WaitForSeconds(wait);
        if (InnerLevel == 5)
            hand.Tap(true, CoinRequestWindow.Instance.itemSprite.transform.position);
    }

    /// <summary>
    /// The free offer is staged in four parts. 0.1 s in, the window's collider is turned off and
    /// its automatic fade is stopped. The dialog appears 0.5 s later, and 1 s after that the window
    /// becomes tappable and is marked free. The hand points at the item 1 s later, 2.6 s in total,
    /// but only if TNTBought has not yet moved InnerLevel past 4.
    /// </summary>
    IEnumerator SetCoinRequestWindowIn(float wait)
    {
        yield return new WaitForSeconds(0.1f);
        CoinRequestWindow.Instance.myCollider.enabled = false;
        CoinRequestWindow.Instance.DontAutomaticallyFadeAway();
        yield return new WaitForSeconds(0.5f);
        dialogBox.Activate(Localization.GetText(Strings.This_one_is_on_the_house_enjoy_it),DialogBoxSkipState.Waiting);
        yield return new WaitForSeconds(1f);
        CoinRequestWindow.Instance.myCollider.enabled = true;
        CoinRequestWindow.Instance.ThisOneIsFree();
        yield return new WaitForSeconds(1f);
        if (InnerLevel == 4)
            hand.Tap(true, CoinRequestWindow.Instance.itemSprite.transform.position);
    }

    /// <summary>
    /// Runs 1 s after step 1 starts. If the player has already released TNT (InnerLevel moved to
    /// 2), it does nothing. Otherwise it positions the dialog, enables TNT and picks the text by
    /// round.
    /// </summary>
    IEnumerator ShowDialogBoxAfter(float wait)
    {
        yield return new WaitForSeconds(wait);
        if (Level <= 3 && InnerLevel == 1)
        {
            hand.Tap(true, HUD.Instance.tntSlot.myTransform.position + new Vector3(0, 0));
            dialogBox.SetPosition(AnchorPoint.BottomCenter, HUD.Instance.tntSlot.myTransform.position + new Vector3(0, 20),true);
            HUD.Instance.TNTEnable = true;

            switch (Level)
            {
                case 0:
                    dialogBox.Activate(Localization.GetText(Strings.Tap_on_TNT_Icon_to_release_a_TNT_barrel));
                    break;
                case 1:
                    dialogBox.Activate(Localization.GetText(Strings.Do_it_again));
                    break;
                case 2:
                    dialogBox.Activate(Localization.GetText(Strings.One_more_time));
                    break;
                case 3:
                    dialogBox.Activate(Localization.GetText(Strings.And_the_last_one));
                    break;
            }
        }
    }



    /// <summary>
    /// Sends number enemies, one per waitTime, storing each in currentEnemies[j]; with 8 and 0.25
    /// s, the last one leaves 1.75 s after the first. The type mix depends on Level. Round 0 is all
    /// Runners, round 1 has BigRunners at j = 3 and 6, and round 2 alternates Runner and BigRunner.
    /// Level 3 inverts round 1, giving six BigRunners with Runners at 3 and 6. The show flag
    /// bypasses this choice.
    /// </summary>
    IEnumerator SendEnemiesWithDelay(int number, float waitTime, int tag, bool show)
    {
        sendEnemyTime = Time.time;
        int j = 0;
        while (j < number)
        {
            if (show)
                currentEnemies[j] = EnemyController.Instance.SendEnemyForShow();
            else
                switch (Level)
                {
                    case 0:
                        currentEnemies[j] = EnemyController.Instance.SendEnemy(EnemyType.Runner, 0);
                        if (currentEnemies[j] == null)
                            Debug.Log("null");
                        break;

                    case 1:
                        if (j == 3 || j == 6)
                            currentEnemies[j] = EnemyController.Instance.SendEnemy(EnemyType.BigRunner, 0);
                        else
                            currentEnemies[j] = EnemyController.Instance.SendEnemy(EnemyType.Runner, 0);
                        break;
                    case 2:
                        if (j % 2 == 0)
                            currentEnemies[j] = EnemyController.Instance.SendEnemy(EnemyType.Runner, 0);
                        else
                            currentEnemies[j] = EnemyController.Instance.SendEnemy(EnemyType.BigRunner, 0);
                        break;
                    case 3:
                        if (j == 3 || j == 6)
                            currentEnemies[j] = EnemyController.Instance.SendEnemy(EnemyType.Runner, 0);
                        else
                            currentEnemies[j] = EnemyController.Instance.SendEnemy(EnemyType.BigRunner, 0);
                        break;
                }


            // A null send is logged and gets no route; the loop still waits and continues with the
            // next index.
            if (currentEnemies[j] == null)
            {
                Debug.Log("null enemy at j=" + j);
            }
            else if (tag == 0)
                switch (j)
                {
                    case 0:
                        currentEnemies[j].SetDestinationsForTutorial(new DestinationTime(0.2f, 0.65f), new DestinationTime(0.65f, 0.75f));
                        break;
                    case 1:
                        currentEnemies[j].SetDestinationsForTutorial(new DestinationTime(0.2f, 0.8f), new DestinationTime(0.75f, 0.75f));
                        break;
                    case 2:
                        currentEnemies[j].SetDestinationsForTutorial(new DestinationTime(0.2f, 0.8f), new DestinationTime(0.7f, 0.75f));
                        break;
                    case 3:
                        currentEnemies[j].SetDestinationsForTutorial(new DestinationTime(0.2f, 0.8f), new DestinationTime(0.55f, 0.75f));
                        break;
                    case 4:
                        currentEnemies[j].SetDestinationsForTutorial(new DestinationTime(0.2f, 0.8f), new DestinationTime(0.8f, 0.75f));
                        break;
                    case 5:
                        currentEnemies[j].SetDestinationsForTutorial(new DestinationTime(0.2f, 0.8f), new DestinationTime(0.45f, 0.75f));
                        break;
                    case 6:
                        currentEnemies[j].SetDestinationsForTutorial(new DestinationTime(0.2f, 0.8f), new DestinationTime(0.7f, 0.75f));
                        break;
                    case 7:
                        currentEnemies[j].SetDestinationsForTutorial(new DestinationTime(0.2f, 0.8f), new DestinationTime(0.6f, 0.75f));
                        currentEnemies[j].TellWhenYouReached(0.5f, EnemyReached, true);
                        break;

                }

            yield return new WaitForSeconds(waitTime);
            j++;
        }
    }

    /// <summary>
    /// Also offered as "skip" in the Unity inspector context menu. It closes the dialog and
    /// advances one step from wherever the tutorial is.
    /// </summary>
    [ContextMenu("skip")]
    public void Skip()
    {
        dialogBox.Deactivate();
        InnerLevel++;
    }

    protected override void UpdateGameplay()
    {
    }

    
    /// <summary>
    /// Raises the level's caps so the tutorial's waves fit: at least 8 Runners (round 0 sends 8)
    /// and 6 BigRunners (Level 3 sends 6). A level cap of 10 Runners stays 10.
    /// </summary>
    public override int GetMaxNumberOfEnemy(EnemyType enemyType)
    {
        int original = LevelGameplay.Instance.GetMaxNumberOfEnemy(enemyType);
        if (enemyType == EnemyType.Runner)
            return Mathf.Max(original, 8);
        if (enemyType == EnemyType.BigRunner)
            return Mathf.Max(original, 6);
        return original;
    }


    /// <summary>
    /// Callback registered on the last enemy of a wave; it moves step 0 on in any round up to Level
    /// 3.
    /// </summary>
    public void EnemyReached(Enemy enemy, float pos)
    {
        if (Level <= 3 && InnerLevel == 0)
        {
            InnerLevel++;

        }
    }

    /// <summary>
    /// Advances the release steps: step 1 in rounds 0–2 and step 6 in Level 3. Releases at any
    /// other step are ignored here.
    /// </summary>
    public override void TNTReleased()
    {
        if (Level < 3 && InnerLevel == 1)
            InnerLevel++;
        if (Level == 3 && InnerLevel == 6)
            InnerLevel++;
    }

    /// <summary>
    /// Step 3 of Level 3 waits for this call.
    /// </summary>
    public override void TryToBuyTNT()
    {
        if (Level == 3 && InnerLevel == 3)
            InnerLevel++;
    }
    /// <summary>
    /// Ends step 4 of Level 3, where the free offer is shown.
    /// </summary>
    public override void TNTBought()
    {
        if (Level == 3 && InnerLevel == 4)
            InnerLevel++;
    }


}
