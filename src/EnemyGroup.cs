using System.Collections.Generic;

/// <summary>
/// One group file of a level: the enemies it sends, each at its moment in seconds from the start
/// of the group. A wave change is a group with no enemies that marks the end of a wave.
/// </summary>
public class EnemyGroup
{
    public struct Member
    {
        public float moment;
        public EnemyType type;
        public int variation;
        public DestinationTime[] behavior;
    }

    public string name;
    public bool isWaveChange;
    public List<Member> members = new List<Member>();

    public EnemyGroup(string line)
    {
        name = line;
    }

    public static EnemyGroup CreateWaveChange()
    {
        EnemyGroup group = new EnemyGroup("WCh");
        group.isWaveChange = true;
        return group;
    }

    public void AddEnemy(float moment, EnemyType type, int variation, DestinationTime[] behavior)
    {
        Member member = new Member();
        member.moment = moment;
        member.type = type;
        member.variation = variation;
        member.behavior = behavior;
        members.Add(member);
    }
}
