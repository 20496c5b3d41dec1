/*
 * Coordinates the heroes array for the rest of the game through a static Instance, which is set in
 * Awake and cleared in OnDestroy. Initialize casts hero[0] to Johnny, so it must run before any
 * Johnny method. Most group actions act only on heroes that are non-null, active, still on the
 * cart and not injured. The jam methods and the alone check start at index 1, so slot 0 is always
 * left out. The controller also keeps running totals of hits and damage.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroController : MonoBehaviour
{
    /// <summary>
    /// Holds whichever instance ran Awake last.
    /// </summary>
    static HeroController _instance;
    public static HeroController Instance { get { return _instance; } }

    public TouchAgent touch;
    public Hero[] hero;

    private int hitsTaken;
    private float damageEndured;
    private Johnny johnny;
    /// <summary>
    /// Set by SomethingGetTouched and cleared on any detouch event.
    /// </summary>
    private bool somethingTouched;

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    public int HitsTaken { get { return hitsTaken; } }
    public float DamageEndured { get { return damageEndured; } }
    public bool SomethingTouched{get{ return somethingTouched; }}

    public void Initialize()
    {
        GameplayController.Instance.touchAgent.OnTouchEvent += new TouchAgent.HandleTouchEvent(touch_OnTouchEvent);
        johnny = (Johnny)hero[0];
        Cart.Instance.ropeAnchors.cowboyHand = johnny.handRopeTransform;
    }

    public void SetHeroesSettings()
    {
        float totalLevels = 0;
        int heroesCount = 0;

        for (int i = 0; i < hero.Length; i++)
        {
            if (hero[i] != null && hero[i].IsActive)
            {
                heroesCount++;
                totalLevels += hero[i].level;
            }
        }

        // Example: active levels 2 and 6 give 8 / 2 / 4 = 1. With no active hero this is 0f / 0,
        // which gives NaN rather than an exception.
        float averageLevels = (totalLevels / heroesCount) / 4;

        UIManager.Instance.HeroesLoaded(averageLevels);
    }

    public void JohnnyLookForward()
    {
        johnny.LookForward();
    }

    public void JohnnyLookBack()
    {
        johnny.LookBack();
    }

    public void JohnnyShootForward(Vector3 position, int shootCount)
    {
        johnny.ShootForward(shootCount);
    }

    void touch_OnTouchEvent(ref TouchAgent.FingerTracker f, TouchAgent.TouchEvent e)
    {
        if (e == TouchAgent.TouchEvent.Detouched)
        {
            somethingTouched = false;
        }
    }

    public void Cover()
    {
        // Gameplay is told first; heroes that are injured or inactive do not take cover.
        GameplayController.Instance.CurrentGameplay.InCover();

        for (int i = 0; i < hero.Length; i++)
        {
            if (hero[i] != null && hero[i].IsActive && !hero[i].IsInjured)
            {
                hero[i].Cover();
            }
        }
    }

    public void GetOutOfCover()
    {
        GameplayController.Instance.CurrentGameplay.OutOfCover();

        for (int i = 0; i < hero.Length; i++)
        {
            if (hero[i] != null && hero[i].IsActive && !hero[i].IsInjured)
            {
                hero[i].GetOutOfCover();
            }
        }
    }

    public Hero GetRandomHeroForHit()
    {
        int tryCount = 0;
        int heroIndex = -1;
        // Makes at most 21 random picks, then falls back to the first eligible hero in array
        // order, or returns null if there is none.
        do
        {
            heroIndex = Random.Range(0, hero.Length);
            tryCount++;

            if (tryCount > 20) break;


        } while (hero[heroIndex] == null || !hero[heroIndex].IsActive || hero[heroIndex].IsInjured || hero[heroIndex].FeltOffCart);

        if (hero[heroIndex] == null || !hero[heroIndex].IsActive || hero[heroIndex].IsInjured || hero[heroIndex].FeltOffCart)
        {
            for (int i = 0; i < hero.Length; i++)
            {
                if (hero[i] != null && hero[i].IsActive && !hero[i].IsInjured && !hero[i].FeltOffCart) return hero[i];
            }
            Debug.Log("No hero for hit");
            return null;
        }

        return hero[heroIndex];
    }

    public void SomethingGetTouched()
    {
        somethingTouched = true;
    }

    public void HurtAllHeros(float damageAmount)
    {
        for (int i = 0; i < Instance.hero.Length; i++)
        {
            if (hero[i] != null && hero[i].IsActive && !hero[i].FeltOffCart && !hero[i].IsInjured)
            {
                hero[i].GetHit(damageAmount);
            }
        }
    }

    /// <summary>
    /// Each eligible hero is hit with probability chance; a chance of 1 hits all of them. If nobody
    /// is hit, the first eligible hero takes the hit, so at least one hero is hit whenever any is
    /// eligible.
    /// </summary>
    public void HurtHerosRandomly(float chance, float damageAmount)
    {
        int injuryCount = 0;

        for (int i = 0; i < Instance.hero.Length; i++)
        {
            if (hero[i] != null && hero[i].IsActive && !hero[i].FeltOffCart && !hero[i].IsInjured && Random.value <= chance)
            {
                injuryCount++;
                hero[i].GetHit(damageAmount);
            }
        }

        if (injuryCount == 0)
        {
            for (int i = 0; i < Instance.hero.Length; i++)
            {
                if (hero[i] != null && hero[i].IsActive && !hero[i].FeltOffCart && !hero[i].IsInjured)
                {
                    hero[i].GetHit(damageAmount);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Uses the same selection rule as HurtHerosRandomly but returns the chosen heroes instead of
    /// hitting them.
    /// </summary>
    public Hero[] ChooseHerosRandomly(float chance)
    {
        List<Hero> chosen = new List<Hero>();
        for (int i = 0; i < Instance.hero.Length; i++)
        {
            if (hero[i] != null && hero[i].IsActive && !hero[i].FeltOffCart && !hero[i].IsInjured && Random.value <= chance)
            {
                chosen.Add(hero[i]);
            }
        }

        if (chosen.Count == 0)
        {
            for (int i = 0; i < Instance.hero.Length; i++)
            {
                if (hero[i] != null && hero[i].IsActive && !hero[i].FeltOffCart && !hero[i].IsInjured)
                {
                    chosen.Add(hero[i]);
                    break;
                }
            }
        }

        return chosen.ToArray();
    }

    public void MakeAllGunsJam()
    {
        // Starts at 1, so hero[0] never jams.
        for (int i = 1; i < Instance.hero.Length; i++)
        {
            if (hero[i] != null && hero[i].IsActive && !hero[i].FeltOffCart && !hero[i].IsInjured)
            {
                hero[i].GunJam();
            }
        }
    }

    public void MakeGunsJamRandomly(float chance)
    {
        for (int i = 1; i < Instance.hero.Length; i++)
        {
            if (hero[i] != null && hero[i].IsActive && !hero[i].FeltOffCart && !hero[i].IsInjured && Random.value <= chance)
            {
                hero[i].GunJam();
            }
        }
    }

    public void DisplayHealthOfHeros()
    {
        for (int i = 0; i < hero.Length; i++)
        {
            // Injured heroes are still included here, unlike in the hit and jam methods.
            if (hero[i] != null && hero[i].IsActive && !hero[i].FeltOffCart)
            {
                hero[i].healthBar.ShowHealthBar();
            }
        }
    }

    public void SetAllHeroesHealth(float health)
    {
        for (int i = 0; i < hero.Length; i++)
        {
            if (hero[i] != null && hero[i].IsActive && !hero[i].FeltOffCart)
            {
                hero[i].healthBar.SetHealthValue(health);
            }
        }
    }

    public void SetAllHeroesPower(float power)
    {
        for (int i = 0; i < hero.Length; i++)
        {
            if (hero[i] != null && hero[i].IsActive && !hero[i].FeltOffCart)
            {
                hero[i].DamageMultiplyer = power;
            }
        }
    }

    public void StopLookingForEnemies()
    {
        for (int i = 0; i < Instance.hero.Length; i++)
        {
            if (hero[i] != null)
            {
                hero[i].StopLookingForEnemy();
            }
        }
    }

    public void LookForEnemies()
    {
        for (int i = 0; i < Instance.hero.Length; i++)
        {
            if (hero[i] != null)
            {
                hero[i].LookForEnemy();
            }
        }
    }

    /// <summary>
    /// Returns true when no hero after slot 0 is active on the cart, and also when the array holds
    /// only one entry.
    /// </summary>
    public bool IsJohnnyAlloneOnTheCart()
    {
        for (int i = 1; i < hero.Length; i++)
        {
            if (hero[i] != null && hero[i].IsActive && !hero[i].FeltOffCart) return false;
        }

        return true;
    }

    /// <summary>
    /// Adds one hit per call, whatever the damage.
    /// </summary>
    public void HeroDamaged(float damage)
    {
        hitsTaken++;
        damageEndured += damage;
    }
}
