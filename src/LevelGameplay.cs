using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A designed level: its groups come one after another, each member at its moment from the start
/// of its group. A wave change holds the next group until the scene is clear, and the level is won
/// once the last group is out and the last enemy is dead.
/// </summary>
public class LevelGameplay : GameplayBase
{
    private static LevelGameplay _instance;
    public static LevelGameplay Instance { get { return _instance; } }

    public WaveProgressIndicator waveIndicator;

    private List<EnemyGroup> groups;
    private int[] maxNumbers = new int[(int)EnemyType.LastIndex];
    private int groupIndex;
    private int memberIndex;
    private float groupStartTime = -1;
    private int waves = 1;
    private int wavesDone;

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
        this.groups = groups;
        for (int i = 0; i < groups.Count; i++)
        {
            if (groups[i].isWaveChange)
                waves++;
            groups[i].members.Sort((a, b) => a.moment.CompareTo(b.moment));
            // Pools hold every enemy of a kind the level sends, so none is ever short.
            for (int j = 0; j < groups[i].members.Count; j++)
                maxNumbers[(int)groups[i].members[j].type]++;
        }
        InitDone();
    }

    public override int GetMaxNumberOfEnemy(EnemyType type)
    {
        return maxNumbers[(int)type];
    }

    protected override void UpdateGameplay()
    {
        if (groupIndex >= groups.Count)
        {
            if (EnemyController.Instance.IsSceneEmpty())
                GameplayController.Instance.GameOver(true);
            return;
        }
        EnemyGroup group = groups[groupIndex];
        if (group.isWaveChange)
        {
            if (!EnemyController.Instance.IsSceneEmpty())
                return;
            wavesDone++;
            waveIndicator.ShowProgress((float)wavesDone / waves);
            NextGroup();
            return;
        }
        if (groupStartTime < 0)
            groupStartTime = Time.time;
        while (memberIndex < group.members.Count && Time.time - groupStartTime >= group.members[memberIndex].moment)
        {
            EnemyGroup.Member member = group.members[memberIndex++];
            SendEnemy(member.type, member.variation, member.behavior);
        }
        if (memberIndex >= group.members.Count)
            NextGroup();
    }

    void NextGroup()
    {
        groupIndex++;
        memberIndex = 0;
        groupStartTime = -1;
    }
}
