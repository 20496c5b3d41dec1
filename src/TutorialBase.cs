/*
 * Base class for scripted tutorials. Start runs setup in a fixed order and then sets Level to 0.
 * From then on, every assignment to Level or InnerLevel calls the subclass's LevelChanged, which
 * performs the step for the new pair. Helpers lock heroes, enemies and HUD buttons by toggling
 * colliders and enable flags. TutorialFinished either ends the game or hands control back to
 * normal gameplay, depending on resumeGameplayAfterTutorial.
 */
using System.Collections;
using UnityEngine;

public abstract class TutorialBase : GameplayBase
{
    public DialogueBox dialogBox;
    public Hand hand;
    public bool resumeGameplayAfterTutorial;
    protected Enemy[] currentEnemies;
    int level;
    int innerLevel;

    /// <summary>
    /// Setting Level resets innerLevel to 0 before calling LevelChanged, so a new Level always
    /// starts at step 0. An assignment made inside LevelChanged re-enters it before the outer call
    /// returns.
    /// </summary>
    protected int Level
    {
        get { return level; }
        set { level = value; innerLevel = 0; LevelChanged(); }
    }
    /// <summary>
    /// Every assignment calls LevelChanged, even when the value is unchanged.
    /// </summary>
    protected int InnerLevel
    {
        get { return innerLevel; }
        set { innerLevel = value; LevelChanged(); }
    }

    /// <summary>
    /// Unity runs this as a coroutine. Subclass Init comes after StartLevel, LateInit runs 0.1 s
    /// later, and the first step (Level 0) starts 1.1 s after Init.
    /// </summary>
    IEnumerator Start()
    {
        dialogBox.OnSkip += dialogBox_OnSkip;
        if (!resumeGameplayAfterTutorial)
        {



            InitDone();
            
        }

        StartLevel();
        Init();
        yield return new WaitForSeconds(0.1f);
        LateInit();
        yield return new WaitForSeconds(1.0f);
        Level = 0;
    }

    void dialogBox_OnSkip()
    {
        DialogueBoxSkipped();
    }

    protected abstract void DialogueBoxSkipped();

    protected virtual void LateInit() { }

    protected abstract void Init();

    protected abstract void LevelChanged();

    /// <summary>
    /// When resuming, only visible slots are re-enabled, with their add buttons. Heroes and enemies
    /// are unlocked, and auto-targeting follows the GameplayController setting before normal
    /// gameplay starts.
    /// </summary>
    protected void TutorialFinished()
    {

        if (!resumeGameplayAfterTutorial)
        {
            GameplayController.Instance.GameOver(true);
        }
        else
        {

            if (HUD.Instance.TNTVisible)
            {
                HUD.Instance.TNTEnable = true;
                HUD.Instance.tntSlot.SetAddButtonEnable(true);
            }

            if (HUD.Instance.TurboVisible)
            {
                HUD.Instance.TurboEnable = true;
                HUD.Instance.turboSlot.SetAddButtonEnable(true);
            }

            HUD.Instance.CoverEnable = HUD.Instance.HorseRushEnable = true;



            SetLockPlayer(false);
            SetLockEnemies(false);

            if (GameplayController.Instance.DoesHeroShootAutomatically)
                HeroController.Instance.LookForEnemies();
            else
                HeroController.Instance.StopLookingForEnemies();

            GameplayController.Instance.StartLevelGameplay();
        }
    }


    protected void GoToNextInnerLevelAfter(float delay)
    {
        StartCoroutine(NextLevelAfter(delay));
    }

    /// <summary>
    /// Increments whatever InnerLevel is when the delay ends, without checking which step scheduled
    /// it.
    /// </summary>
    IEnumerator NextLevelAfter(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        InnerLevel++;
    }

    protected void SetDuobleTapAllowed(bool allowed)
    {
        for (int i = 0; i < HeroController.Instance.hero.Length; i++)
        {
            if (HeroController.Instance.hero[i] != null)
                HeroController.Instance.hero[i].DoubleTapAllowed = allowed;
        }
    }

    protected void StopLookingForEnemies()
    {
        HeroController.Instance.StopLookingForEnemies();
    }

    protected void LookForEnemiesAgain()
    {
        HeroController.Instance.LookForEnemies();
    }

    /// <summary>
    /// Locking disables each non-null hero's collider, and unlocking enables it.
    /// </summary>
    protected void SetLockPlayer(bool locked)
    {

        for (int i = 0; i < HeroController.Instance.hero.Length; i++)
        {
            if (HeroController.Instance.hero[i] != null)
                HeroController.Instance.hero[i].myCollider.enabled = !locked;
        }
    }

    protected void SetGunJamEnabled(bool enabled)
    {

        for (int i = 0; i < HeroController.Instance.hero.Length; i++)
        {
            if (HeroController.Instance.hero[i] != null)
                HeroController.Instance.hero[i].SetGunJamEnability(enabled);
        }
    }

    /// <summary>
    /// Iterates currentEnemies, so a subclass must assign the array before calling this.
    /// </summary>
    protected void SetLockEnemies(bool locked)
    {
        for (int i = 0; i < currentEnemies.Length; i++)
        {
            if (currentEnemies[i] != null)
                currentEnemies[i].myCollider.enabled = !locked;
        }
    }

    protected void SetLockUI(bool locked)
    {
        HUD.Instance.CoverEnable = !locked;
        HUD.Instance.HorseRushEnable = !locked;
    }
}
