/// <summary>
/// possible state of shown items on the score board
/// </summary>
public enum CoinsBoardState
{
    All,
    JustCoins,
    None
}
