/// <summary>
/// Enemy stats: a damage amount and an int array that stays null in a default struct.
/// </summary>
public struct EnemyInfo
{
    public float damageAmount;
    public int[] resistants;
}
