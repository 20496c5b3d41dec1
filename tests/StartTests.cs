/*
 * Start-up tests that drive the game through Play: one checks the values the Loader imports before
 * the title menu opens, the other steps frames through a MoveTo tween.
 */
using System.Collections;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void LoaderImportsTheSettingsAndOpensTheTitleMenu()
        {
            Play.ToTitleMenu();

            Assert.Equal("100%", GameController.Instance.loadingPercentText.text);
            Assert.Equal(10, ItemsInfo.Instance.heroesInfo[0][0].health);
            Assert.Equal(1, CoinsSettings.Instance.GetCoinsForEnemy(EnemyType.Runner));
            Assert.Equal(3, CoinsSettings.Instance.GetCoinsForEnemy(EnemyType.BigRunner));
        }

        [Fact]
        public void MoveToCarriesATransformToItsDestinationOverItsDuration()
        {
            Play.ToTitleMenu();
            MoveTo move = null;
            Host.Build(() =>
            {
                move = new GameObject("Mover").AddComponent<MoveTo>();
                move.Duration = 1;
                move.MaxPlayCount = 1;
                move.EaseMode = GalvelioEaseMode.Linear;
            });
            move.PlayFromBegining(new Hashtable { { MoveTo.KeyDestination, new Vector3(4, 0, 0) } });

            // Linear ease over a 1 s duration puts x near 4 × 0.5 = 2 after half a second; the
            // range allows for frame steps.
            Host.Run(0.5f);
            Assert.InRange(move.transform.localPosition.x, 1.5f, 2.5f);
            // A further second passes the end, so x sits at the destination and, with MaxPlayCount
            // 1, the tween stops.
            Host.Run(1);
            Assert.Equal(4, move.transform.localPosition.x);
            Assert.False(move.isPlaying);
        }
    }
}
