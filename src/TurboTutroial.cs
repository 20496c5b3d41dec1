/*
 * Runs the turbo tutorial on the Level/InnerLevel state machine of TutorialBase. Level012 handles
 * three practice rounds on heroes 2, 1 and 0. Level3 walks through buying a turbo and using it by
 * double-tapping hero 3. Level 4 restores the turbo slot, ends the tutorial and lets heroes look
 * for enemies again. Steps advance through enemy callbacks, dialog skips, purchase callbacks and
 * hero taps. HeroSelected and HeroDoubleTapped share the isItASingleTap flag, so a single tap can
 * be told apart from a double tap once the configured double-tap interval has passed.
 */
using UnityEngine;
using System.Collections;
using SytaVel;

public class TurboTutroial : TutorialBase
{
    /// <summary>
    /// Index into HeroController.Instance.hero of the hero the current step asks the player to
    /// double-tap. It is set per round and read by ShowDialogBoxAfter for the dialog position.
    /// </summary>
    int currentHeroIndex;
    float sendEnemyTime;
    /// <summary>
    /// Set true by HeroSelected and cleared by HeroDoubleTapped. If it is still true after the
    /// double-tap interval, the tap is treated as single.
    /// </summary>
    bool isItASingleTap;

    /// <summary>
    /// Unlike the TNT tutorial, every skip advances InnerLevel, so the dialog-only steps move on
    /// this way: steps 1 and 4 of the rounds, and steps 1, 2 and 5 of Level 3.
    /// </summary>
    protected override void DialogueBoxSkipped()
    {
        InnerLevel++;
    }

    /// <summary>
    /// The other HUD skills are made visible here, but LateInit disables them, so their buttons
    /// stay off until the tutorial finishes.
    /// </summary>
    protected override void Init()
    {
        currentEnemies = new Enemy[8];
        StopLookingForEnemies();
        SetDuobleTapAllowed(false);
        SetLockPlayer(true);
        SetLockEnemies(true);

        HUD.Instance.HorseRushVisible = true;
        HUD.Instance.CoverVisible = true;
        HUD.Instance.TNTVisible = true;

        // Three turbos without saving; Level 4 turns saving back on and resets the slot to the
        // configured default.
        HUD.Instance.turboSlot.DontSave = true;
        HUD.Instance.turboSlot.Remaining = 3;


    }

    protected override void LateInit()
    {
        HUD.Instance.HorseRushEnable = false;
        HUD.Instance.CoverEnable = false;
        HUD.Instance.TNTEnable = false;
    }

    /// <summary>
    /// Level 4 also calls LookForEnemiesAgain, undoing the StopLookingForEnemies from Init.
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

                HUD.Instance.turboSlot.DontSave = false;
                HUD.Instance.turboSlot.Set(GameplaySettings.Instance.defaultTurbo);
                Informations.Instance.TurboTutorialDone = true;
                TutorialFinished();
                LookForEnemiesAgain();
                break;
        }

    }

    /// <summary>
    /// In each round, step 0 sends three armored enemies and waits for the last one to arrive, and
    /// step 1 introduces the hero. Step 2 asks for a double tap and step 3 waits for every enemy to
    /// die. Step 4 praises the player, and step 5 moves to the next Level.
    /// </summary>
    void Level012()
    {
        switch (InnerLevel)
        {
            case 0:
                StartCoroutine(SendEnemiesWithDelay(3, 0.25f, 0, false));
                break;
            case 1:
                // Only the first round reveals the turbo slot, still disabled, with its add button
                // off.
                if (Level == 0)
                {
                    HUD.Instance.TurboVisible = true;
                    HUD.Instance.TurboEnable = false;

                    HUD.Instance.turboSlot.SetAddButtonEnable(false);
                }

                // Each round features a different hero: index 2, then 1, then 0.
                switch (Level)
                {
                    case 0:
                        currentHeroIndex = 2;
                        break;

                    case 1:
                        currentHeroIndex = 1;
                        break;

                    case 2:
                        currentHeroIndex = 0;
                        break;


                }
                StartCoroutine(ShowDialogBoxAfter(1f));
         
                break;
            

            case 2:

                switch (Level)
                {
                    case 0:
                        currentHeroIndex = 2;
                        dialogBox.Activate(Localization.GetText(Strings.Double_tap_on_him_to_bring_out_his_rage), DialogBoxSkipState.CloseWithoutFiringEvent);
                        hand.DoubleTap(HeroController.Instance.hero[currentHeroIndex].myTransform, new Vector3(5, 10));

                        break;

                    case 1:
                        currentHeroIndex = 1;
                        dialogBox.Activate(Localization.GetText(Strings.Double_tap_on_him_to_see_his_rage), DialogBoxSkipState.CloseWithoutFiringEvent);
                        hand.DoubleTap(HeroController.Instance.hero[currentHeroIndex].myTransform, new Vector3(5, 10));
                        break;

                    case 2:
                        currentHeroIndex = 0;
                        hand.DoubleTap(HeroController.Instance.hero[currentHeroIndex].myTransform, new Vector3(5, 10));
                        break;


                }




                // All heroes are locked first, then only the chosen hero's collider and double tap
                // are turned on, so only that hero responds. Reversing the order would lock the
                // chosen hero again.
                SetLockPlayer(true);
                HeroController.Instance.hero[currentHeroIndex].myCollider.enabled = true;
                HeroController.Instance.hero[currentHeroIndex].DoubleTapAllowed = true;

                HUD.Instance.TurboEnable = true;

                break;
            // Turbo is disabled and heroes are locked while waiting; EnemyIsDead moves on 1.5 s
            // after the last enemy dies.
            case 3:
                HUD.Instance.TurboEnable = false;
                SetLockPlayer(true);

                break;

            case 4:
                // Centered on the scene camera, replacing the hero-relative positions of the
                // earlier steps.
                dialogBox.SetPosition(AnchorPoint.MiddleCenter, SceneManager.Instance.CurrentScene.cam.transform.position, false);
                dialogBox.Activate(Localization.GetText(Strings.Well_done));
                break;
            case 5:
                {
                    Level++;
                    break;
                }
        }
    }

    /// <summary>
    /// Step 0 sends one enemy down a longer route, and steps 1–2 say the slot is empty. Step 3
    /// waits for TryToBuyTurbo, step 4 for TurboBought, and step 5 praises the player. Step 6 asks
    /// for a double tap on hero 3, step 7 waits for the enemy to die, step 8 pauses 1 s and step 9
    /// moves to Level 4.
    /// </summary>
    void Level3()
    {
        switch (InnerLevel)
        {
            case 0:
                StartCoroutine(SendEnemiesWithDelay(1, 0.25f, 1, false));
                break;
            case 1:
                HUD.Instance.TurboEnable = false;
                HUD.Instance.turboSlot.SetAddButtonEnable(false);
                dialogBox.SetPosition(AnchorPoint.BottomRight, HUD.Instance.turboSlot.myTransform.position + new Vector3(40, 10), true);
                dialogBox.Activate(Localization.GetText(Strings.You_are_Empty));
                break;
            case 2:
                dialogBox.Activate(Localization.GetText(Strings.Dont_worry_You_can_always_buy_some_power));
                break;
            case 3:
                dialogBox.Activate(Localization.GetText(Strings.Just_tap_on_the_green_plus_sign), DialogBoxSkipState.Waiting);
                hand.Tap(true, HUD.Instance.turboSlot.plusButton.transform.position);
                HUD.Instance.turboSlot.SetAddButtonEnable(true);
                break;

            case 4:
                HUD.Instance.turboSlot.SetAddButtonEnable(false);
                StartCoroutine(SetCoinRequestWindowIn());

                break;

            case 5:
                dialogBox.Activate(Localization.GetText(Strings.Good));
                break;

            case 6:
                // The heroes are still locked from round 2's step 3, so only hero 3 is opened
                // here.
                currentHeroIndex = 3;
                hand.DoubleTap(HeroController.Instance.hero[currentHeroIndex].myTransform, new Vector3(-5, -10));

                HeroController.Instance.hero[currentHeroIndex].myCollider.enabled = true;
                HeroController.Instance.hero[currentHeroIndex].DoubleTapAllowed = true;

                HUD.Instance.TurboEnable = true;
                break;

            case 7:
                HUD.Instance.TurboEnable = false;
                break;

            case 8:
                GoToNextInnerLevelAfter(1f);
                break;
            case 9:
                {
                    Level++;
                    break;
                }
        }
    }

    /// <summary>
    /// Staged like the TNT version, but here the dialog, the collider re-enable and the free
    /// marking all happen together, 1.1 s in. The hand appears at 2.1 s, but only if TurboBought
    /// has not moved InnerLevel past 4.
    /// </summary>
    IEnumerator SetCoinRequestWindowIn()
    {
        yield return new WaitForSeconds(0.1f);
        CoinRequestWindow.Instance.myCollider.enabled = false;
        CoinRequestWindow.Instance.DontAutomaticallyFadeAway();
        yield return new WaitForSeconds(1f);
        dialogBox.Activate(Localization.GetText(Strings.This_one_is_free_enjoy_it),DialogBoxSkipState.Waiting);
        CoinRequestWindow.Instance.myCollider.enabled = true;
        CoinRequestWindow.Instance.ThisOneIsFree();
        yield return new WaitForSeconds(1f);
        if (InnerLevel == 4)
            hand.Tap(true, CoinRequestWindow.Instance.itemSprite.transform.position);
    }

    /// <summary>
    /// Round 0 places the dialog 50 units left of hero 2, and round 1 keeps whatever position is
    /// current. Round 2 has no dialog, so no skip would move it on, and it advances to step 2
    /// itself.
    /// </summary>
    IEnumerator ShowDialogBoxAfter(float wait)
    {
        yield return new WaitForSeconds(wait);
        if (Level <= 3 && InnerLevel == 1)
        {

            switch (Level)
            {
                case 0:
                    dialogBox.SetPosition(AnchorPoint.MiddleRight, HeroController.Instance.hero[currentHeroIndex].myTransform.position + new Vector3(-50, 0));
                    dialogBox.Activate(Localization.GetText(Strings.Tucco_here_has_a_bad_temper));
                    break;
                case 1:
                    dialogBox.Activate(Localization.GetText(Strings.You_can_do_the_rage_thing_with_any_of_your_heroes));
                    break;
            }
            if (Level == 2)
                InnerLevel++;
        }
    }

    /// <summary>
    /// Every enemy sent gets the same resistance array, followed by armor.Refresh(). With number 3,
    /// only j = 0–2 occur. So round 1 never reaches its BigRunner slots (j = 3, 6) and sends three
    /// Runners, while round 2 sends Runner, BigRunner, Runner.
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
                        currentEnemies[j].armor.resistances = new int[] { 5, 5, 5 };
                        currentEnemies[j].armor.Refresh();
                        break;

                    case 1:
                        if (j == 3 || j == 6)
                            currentEnemies[j] = EnemyController.Instance.SendEnemy(EnemyType.BigRunner, 0);
                        else
                            currentEnemies[j] = EnemyController.Instance.SendEnemy(EnemyType.Runner, 0);
                        currentEnemies[j].armor.resistances = new int[] { 5, 5, 5 };
                        currentEnemies[j].armor.Refresh();

                        break;


                    case 2:

                        if (j % 2 == 0)
                            currentEnemies[j] = EnemyController.Instance.SendEnemy(EnemyType.Runner, 0);
                        else
                            currentEnemies[j] = EnemyController.Instance.SendEnemy(EnemyType.BigRunner, 0);
                        currentEnemies[j].armor.resistances = new int[] { 5, 5, 5 };
                        currentEnemies[j].armor.Refresh();

                        break;
                    case 3:
                        {
                            currentEnemies[j] = EnemyController.Instance.SendEnemy(EnemyType.Runner, 0);
                            currentEnemies[j].armor.resistances = new int[] { 5, 5, 5 };
                            currentEnemies[j].armor.Refresh();

                        }
                        break;
                }

            // Tag 0 (the rounds) gives scripted routes and registers EnemyReached, with 0.4, only
            // on the last enemy (j = number - 1). Any other tag (Level 3) sends each enemy down
            // one longer route and registers it with 0.9.
            if (tag == 0)
            {
                switch (j)
                {
                    case 0:
                        currentEnemies[j].SetDestinationsForTutorial(new DestinationTime(0.2f, 0.65f), new DestinationTime(0.75f, 0.75f));
                        break;
                    case 1:
                        currentEnemies[j].SetDestinationsForTutorial(new DestinationTime(0.2f, 0.8f), new DestinationTime(0.6f, 0.75f));
                        break;
                    case 2:
                        currentEnemies[j].SetDestinationsForTutorial(new DestinationTime(0.2f, 0.8f), new DestinationTime(0.45f, 0.75f));
                        break;

                }
                if (j == number - 1)
                    currentEnemies[j].TellWhenYouReached(0.4f, EnemyReached, true);
            }
            else
            {
                currentEnemies[j].SetDestinationsForTutorial(new DestinationTime(0.2f, 0.8f), new DestinationTime(0.95f, 1.5f));
                currentEnemies[j].TellWhenYouReached(0.9f, EnemyReached, true);

            }

            yield return new WaitForSeconds(waitTime);
            j++;
        }
    }

    /// <summary>
    /// Advances one step without closing the dialog, unlike Skip in the TNT tutorial.
    /// </summary>
    public void Skip()
    {
        InnerLevel++;
    }

    protected override void UpdateGameplay()
    {
    }

    /// <summary>
    /// Same caps as the TNT tutorial; the waves here send at most three enemies, well within them.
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
    /// Moves step 0 on once the last enemy of a round, or the single enemy of Level 3, reports
    /// arrival.
    /// </summary>
    public void EnemyReached(Enemy enemy, float pos)
    {
        if (Level <= 3 && InnerLevel == 0)
        {
            InnerLevel++;

        }
    }


    public override void TryToBuyTurbo()
    {
        if (Level == 3 && InnerLevel == 3)
            InnerLevel++;
    }
    public override void TurboBought()
    {
        if (Level == 3 && InnerLevel == 4)
            InnerLevel++;
    }

    /// <summary>
    /// Every selection is first treated as single; HeroDoubleTapped clears the flag if the second
    /// tap arrives in time.
    /// </summary>
    public override void HeroSelected(Hero hero)
    {
        isItASingleTap = true;
        StartCoroutine(DetectSingleTapAfter(hero));
    }

    /// <summary>
    /// After DoubleTapTime, a tap still marked single deselects the hero and shows a Double tap
    /// hint. The hint is anchored near hero 0 in round 2 and near the one Level 3 enemy in Level 3;
    /// rounds 0 and 1 keep the current position.
    /// </summary>
    IEnumerator DetectSingleTapAfter(Hero hero)
    {
        yield return new WaitForSeconds(GeneralSettings.Instance.DoubleTapTime);
        if (isItASingleTap)
        {
            if (Level == 2)
            {
                dialogBox.SetPosition(AnchorPoint.MiddleRight, HeroController.Instance.hero[0].myTransform.position - new Vector3(30, 0));
            }

            if (Level == 3)
            {
                dialogBox.SetPosition(AnchorPoint.MiddleRight, currentEnemies[0].myTransform.position - new Vector3(60, 0));

            }
            hero.Deselect();
            dialogBox.Activate(Localization.GetText(Strings.Double_tap), DialogBoxSkipState.Waiting);
        }


    }

    /// <summary>
    /// Advances the double-tap steps: step 2 in rounds 0–2 and step 6 in Level 3.
    /// </summary>
    public override void HeroDoubleTapped(Hero hero, bool byDoubleTap)
    {
        isItASingleTap = false;

        if (Level < 3 && InnerLevel == 2)
            InnerLevel++;

        if (Level == 3 && InnerLevel == 6)
            InnerLevel++;

    }



    /// <summary>
    /// Rounds wait 1.5 s after the last death before praising. Level 3's step 7 advances at once,
    /// and step 8 then adds its own 1 s pause.
    /// </summary>
    public override void EnemyIsDead(Enemy enemy)
    {
        if (Level < 3 && InnerLevel == 3 && EnemyController.Instance.GetAliveEnemiesCount() == 0)
            GoToNextInnerLevelAfter(1.5f);

        if (Level == 3 && InnerLevel == 7 && EnemyController.Instance.GetAliveEnemiesCount() == 0)
            InnerLevel++;
    }
}
