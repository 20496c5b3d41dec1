/// <summary>
/// Up to 32 boolean flags kept in one int, so they can be saved as a single number.
/// </summary>
public class BitwiseFlag
{
    private int value;

    public bool this[int index]
    {
        get { return (value & (1 << index)) != 0; }
        set
        {
            if (value)
                this.value |= 1 << index;
            else
                this.value &= ~(1 << index);
        }
    }

    public void FromInt(int value)
    {
        this.value = value;
    }

    public int ToInt()
    {
        return value;
    }

    public void ResetAll()
    {
        value = 0;
    }
}
