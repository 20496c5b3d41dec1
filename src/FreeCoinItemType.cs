using UnityEngine;

/// <summary>
/// all things user can take to earn coins
/// </summary>
public enum FreeCoinItemType
{
    ShareInstagram,
    FollowInstagram,
    LikeFacebook,
    VisitOurGames,
    VideoAd,
    VoteUs,
    UpdateTheGame,
    JoinTelegram
}
