using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An endless level: enemies picked at random among the members of the level's groups keep coming,
/// each sooner than the last down to minInterval, while fewer than maxAliveEnemies are alive; every
/// forwardInterval seconds enemies also wait on the road ahead.
/// </summary>
public class RandomGameplay : GameplayBase
{
    private static RandomGameplay _instance;
    public static RandomGameplay Instance { get { return _instance; } }

    public int maxAliveEnemies;
    public int maxOfEachKind;
    public float startInterval;
    public float minInterval;
    public float intervalStep;
    public float forwardInterval;

    private List<EnemyGroup.Member> kinds = new List<EnemyGroup.Member>();
    private float interval;
    private float nextSendTime;
    private float nextForwardTime;

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    public void LevelFileLoaded(List<EnemyGroup> groups)
    {
        for (int i = 0; i < groups.Count; i++)
            kinds.AddRange(groups[i].members);
        interval = startInterval;
        nextForwardTime = forwardInterval;
        InitDone();
    }

    public override int GetMaxNumberOfEnemy(EnemyType type)
    {
        for (int i = 0; i < kinds.Count; i++)
        {
            if (kinds[i].type == type)
                return maxOfEachKind;
        }
        return 0;
    }

    protected override void UpdateGameplay()
    {
        if (GetLevelTime() >= nextForwardTime)
        {
            nextForwardTime += forwardInterval;
            if (Random.value < 0.5f)
                EnemyForwardController.Instance.SendGeneralEnemies(Random.Range(1, 3));
            else
                EnemyForwardController.Instance.SendThreeLittleOnesPackage(1);
        }
        if (Time.time < nextSendTime || EnemyController.Instance.GetAliveEnemiesCount() >= maxAliveEnemies)
            return;
        EnemyGroup.Member member = kinds[Random.Range(0, kinds.Count)];
        SendEnemy(member.type, member.variation, member.behavior);
        interval = Mathf.Max(minInterval, interval - intervalStep);
        nextSendTime = Time.time + interval;
    }
}
