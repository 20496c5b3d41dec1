/*
 * Base for a game mode's level logic: StartLevel stamps the start time, resets the boss counter
 * and turns on per-frame updates, after which Update hands each frame to the overridable
 * UpdateGameplay. Subclasses give their enemy caps through GetMaxNumberOfEnemy, report readiness
 * with InitDone, spawn through SendEnemy and react to game events by overriding the empty hooks in
 * the Events region.
 */
using UnityEngine;
using System.Collections;

public abstract class GameplayBase : MonoBehaviour
{
	public GameplayType type;

	private float startTime;
	/// <summary>
	/// Set only by StartLevel here; until it runs, Update skips UpdateGameplay.
	/// </summary>
	private bool isActive;
	/// <summary>
	/// Counts bosses sent since StartLevel: the first gets level 0, the second 1, and so on, while
	/// other enemy types leave it unchanged.
	/// </summary>
	private int bossLevel = 0;

	public abstract int GetMaxNumberOfEnemy(EnemyType type);

	public void StartLevel()
	{
		startTime = Time.time;
		bossLevel = 0;
		isActive = true;
	}

	/// <summary>
	/// Whole seconds since StartLevel, truncated by the cast, so 4.9 s gives 4.
	/// </summary>
	public int GetLevelTime()
	{
		return (int)(Time.time - startTime);
	}

	public virtual void SkipLevel()
	{
		GameplayController.Instance.GameOver(true);
	}

	protected virtual void UpdateGameplay()
	{
	}

	/// <summary>
	/// LevelLoaded runs 0.1 s later through a coroutine, which needs this component's object to
	/// stay active for the wait.
	/// </summary>
	protected void InitDone()
	{
		StartCoroutine(LevelLoadedAfter(0.1f));
	}

	IEnumerator LevelLoadedAfter(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		GameplayController.Instance.LevelLoaded();
	}

	protected void SendEnemy(EnemyType upcommingEnemy, int tag, DestinationTime[] behavior)
	{
		switch (upcommingEnemy)
		{
			case EnemyType.BigBoss:
			case EnemyType.PiggyBoss:
			case EnemyType.RhinoBoss:
			case EnemyType.CaneBoss:
				EnemyController.Instance.SendBoss(upcommingEnemy, bossLevel, behavior);
				bossLevel++;
				break;
			default:
				EnemyController.Instance.SendEnemy(upcommingEnemy, tag, false, behavior);
				break;
		}
	}


	void Update()
	{
		if (isActive)
		{
			UpdateGameplay();
		}
	}


	#region Events
	public virtual void HeroSelected(Hero hero)
	{

	}

	public virtual void HeroDoubleTapped(Hero hero, bool byDoubleTap)
	{

	}

	public virtual void EnemySelected(Enemy enemy)
	{

	}

	public virtual void EnemyHitDone(Enemy enemy)
	{

	}

	public virtual void EnemyDeactivated(Enemy enemy)
	{

	}

	public virtual void EnemyIsDead(Enemy enemy)
	{

	}

	public virtual void EnemyForwardIsDead(EnemyForward enemy, bool byUser)
	{

	}

	public virtual void InCover()
	{

	}

	public virtual void OutOfCover()
	{

	}

	public virtual void TNTReleased()
	{

	}

	public virtual void TryToBuyTNT()
	{

	}

	public virtual void TryToBuyTurbo()
	{

	}

	public virtual void TryToBuyHealthBox()
	{

	}


	public virtual void TNTBought()
	{

	}

	public virtual void TurboBought()
	{

	}

	public virtual void HealthPackageBought()
	{

	}

	public virtual void HeroGunUnJammed(Hero hero)
	{

	}

	public virtual void HeroGotInjured(Hero hero)
	{

	}

	public virtual void HeroRevived(Hero hero)
	{

	}

	public virtual void HeroFullHealthResotred(Hero hero)
	{

	}

	public virtual void SpeedStarted()
	{

	}

	public virtual void SpeedEnded()
	{

	}

	public virtual void CameraGoesForward()
	{

	}

	public virtual void CameraGetBack()
	{

	}
	#endregion
}
