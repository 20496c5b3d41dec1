/*
 * Drives the gameplay scene through the player's HUD items and checks what they do to heroes,
 * cart, coins and saved counts. Each test starts from the title menu, sets item counts or flags on
 * Informations, enters a level with StartLevel, then acts through touches, taps and drags. Finger
 * and DragOnto turn world positions into screen points through the camera that shows the object:
 * HUD items through UIManager's camera, heroes through the gameplay camera. Tests that check
 * saving keep the data dir returned by Play.ToTitleMenu and pass it back to reload the save.
 */
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ItemsTests
    {
        /// <summary>Into a level, as the levels map opens one, and on until its first enemy.</summary>
        static void StartLevel(int world, int level)
        {
            GameController.Instance.SetWorldIndex(world);
            GameController.Instance.SetLevelIndex(level);
            // Seeding with the level index makes a level's random draws start from the same seed
            // on every run, for example seed 5 for index 5.
            Random.InitState(level);
            SceneManager.Instance.LoadScene(SceneType.Gameplay);
            // The scene being current is not enough: the test waits until at least one enemy is
            // active, so the level has begun before the test acts.
            Play.Until(() => Play.IsCurrent(SceneType.Gameplay) && EnemyController.Instance.activeEnemies.Count > 0);
        }

        /// <summary>
        /// Slot 0 of HeroController's heroes, which these tests treat as Johnny.
        /// </summary>
        static Hero Johnny { get { return HeroController.Instance.hero[0]; } }

        static bool Active(string name)
        {
            return Commands.FindActive(name) != null;
        }

        static string Text(string name)
        {
            // FindActive gives null when nothing by that name is active, so this throws and fails
            // the test.
            return Commands.FindActive(name).GetComponent<TextMesh>().text;
        }

        /// <summary>A finger put on (or lifted from) a HUD object.</summary>
        static void Finger(Component hud, TouchPhase phase)
        {
            // Finger id 0 on the object's screen point; a Began call then an Ended call on the
            // same object make a hold, with game time run in between.
            Host.Touch(0, phase, UIManager.Instance.touchAgent.cam.WorldToScreenPoint(hud.transform.position));
            // One frame lets the HUD take the touch before the test checks its effect.
            Host.Step();
        }

        /// <summary>Drags a HUD item onto a hero, as the player does.</summary>
        static void DragOnto(string item, Hero hero)
        {
            Vector3 from = UIManager.Instance.touchAgent.cam.WorldToScreenPoint(Commands.FindActive(item).transform.position);
            // The hero lives in the gameplay world, so his collider centre goes through the
            // gameplay camera, not the HUD one; the drag offset is the screen difference between
            // the two points.
            Vector3 to = GameplayController.Instance.touchAgent.cam.WorldToScreenPoint(hero.myCollider.bounds.center);
            Commands.Drag(item, to.x - from.x, to.y - from.y);
        }

        [Fact]
        public void HoldingTheShieldKeepsTheHeroesInCoverWhileItsBarLasts()
        {
            Play.ToTitleMenu();
            Informations.Instance.CoverVisible = true;
            StartLevel(0, 5);
            HudBar bar = HUD.Instance.coverBar;
            Finger(bar, TouchPhase.Began);
            Host.Run(1);
            Assert.True(HUD.Instance.InCover && Johnny.InCover);
            // After one second held the bar is neither full nor empty, so it drains over time
            // rather than at once.
            Assert.InRange(bar.Value, 0.01f, 0.99f);
            // In cover a hit costs CoverDamageK of itself: half of his health takes a tenth.
            Johnny.GetHit(Johnny.health / 2);
            // Out of cover half his health would cost 0.5 of the bar; 0.9 left means the hit cost
            // 0.1, checked to 3 decimals.
            Assert.Equal(0.9f, Johnny.healthBar.Value, 3);

            // Still held, the shield runs out after ItemsInfo.ShieldEmptyMin seconds for a first-level party.
            Play.Until(() => !HUD.Instance.InCover, ItemsInfo.Instance.ShieldEmptyMin);
            Assert.Equal(0, bar.Value);
            // The heroes leave cover after the HUD does, within 2 seconds.
            Play.Until(() => !Johnny.InCover, 2);
            Finger(bar, TouchPhase.Ended);
            // ShieldFillMin is used as a fill rate per second, so an empty bar needs 1/rate
            // seconds; a rate of 0.25 gives 4 s, plus one spare second.
            Play.Until(() => bar.Value == 1, 1 / ItemsInfo.Instance.ShieldFillMin + 1);
        }

        [Fact]
        public void HoldingTheSpeedIconRushesTheCartForTheRushDurationThenTheBarRefills()
        {
            Play.ToTitleMenu();
            Informations.Instance.HorseRushVisible = true;
            StartLevel(0, 5);
            HudBar bar = HUD.Instance.horseBar;
            // Speed before the rush, which must come back exactly once it ends.
            float normal = Cart.Instance.CurrentSpeed;
            Finger(bar, TouchPhase.Began);
            Assert.True(Horse.Instance.IsRunningFast);
            Assert.True(Cart.Instance.CurrentSpeed > normal && Cart.Instance.SpeedK < 1);

            // Half a second of slack past rushDuration.
            Play.Until(() => !Horse.Instance.IsRunningFast, Cart.Instance.Info.rushDuration + 0.5f);
            Assert.Equal(0, bar.Value);
            Assert.Equal(normal, Cart.Instance.CurrentSpeed);
            Finger(bar, TouchPhase.Ended);
            Play.Until(() => bar.Value == 1, Cart.Instance.Info.rushFillDuration + 1);
        }

        [Fact]
        public void TheTNTSlotPlacesABarrelWhoseTapKillsTheEnemiesAroundIt()
        {
            // Kept so the save can be reloaded at the end.
            string data = Play.ToTitleMenu();
            Informations.Instance.TNTTutorialDone = true;
            Informations.Instance.TNTs = 2;
            StartLevel(0, 5);
            // Two enemies past 0.3 of the scene give the blast targets.
            Play.Until(() => EnemyController.Instance.activeEnemies.Count(e => e.PosInScene > 0.3f) >= 2, 60);

            Commands.Tap("TNT Slot");
            // The count drops to 1 as soon as the barrel is placed.
            Assert.Equal("1", Text("TNT Count"));
            Commands.Tap("TNT Barrel");
            Assert.True(TNTMarkerPool.Instance.markers[0].IsExploding);
            // The explosion happens within the tap: right after it no enemy inside the scene is
            // still alive.
            Assert.DoesNotContain(EnemyController.Instance.activeEnemies, e => e.PosInScene > 0 && e.IsAlive);
            Play.Until(() => !Active("TNT Barrel"), 2);

            Play.ToTitleMenu(data);
            // The reloaded save holds 1, so the spent barrel was saved.
            Assert.Equal(1, Informations.Instance.TNTs);
        }

        [Fact]
        public void TurboAndHealthBoxGoOntoAHeroAndAnEmptySlotSellsOneForCoins()
        {
            Play.ToTitleMenu();
            Informations.Instance.TurboTutorialDone = Informations.Instance.HealthTutorialDone = true;
            Informations.Instance.Turbos = Informations.Instance.HealthAidBoxes = 1;
            StartLevel(0, 5);
            DragOnto("Turbo Slot", Johnny);
            Assert.True(Johnny.IsCurrentlyOnTurbo);
            Assert.True(Active("Turbo Effect"));
            Assert.Equal(0, Informations.Instance.Turbos);
            // Half his health leaves the bar at 0.5, which the box brings back to 1.
            Johnny.healthBar.TakeDamage(Johnny.health / 2);
            DragOnto("Health Box", Johnny);
            Assert.Equal(1, Johnny.healthBar.Value);
            Assert.Equal("0", Text("Health Count"));
            Play.Until(() => !Johnny.IsCurrentlyOnTurbo && !Active("Turbo Effect"), 5);

            // Empty, the slot offers one more through the coin request window.
            CoinsBoard.Instance.AddCoins(150);
            DragOnto("Turbo Slot", Johnny);
            Assert.False(Johnny.IsCurrentlyOnTurbo);
            Assert.Equal("100", Text("Coin Request Price"));
            Commands.Tap("Coin Request");
            Assert.Equal(50, CoinsBoard.Instance.Coins);
            Assert.Equal(1, Informations.Instance.Turbos);
            Assert.Equal("1", Text("Turbo Count"));

            // Short of coins, the in-game coin window opens and holds the game until it is closed.
            Commands.Tap("Turbo Plus");
            Commands.Tap("Coin Request");
            Assert.True(Active("In-Game Coin Window"));
            Assert.Equal(0, Time.timeScale);
            // Set before the pack is tapped, so that purchase is answered as paid.
            Phone.BuyActivity.AnswerNextPurchasePaid("coins0,token");
            Commands.Tap("Coin Pack 0");
            Play.Until(() => CoinsBoard.Instance.Coins == 50 + PricesSettings.Instance.IAPCoins[0], 1);
            Commands.Tap("Coin Window Close");
            Assert.Equal(1, Time.timeScale);
            // Still 1: coins were bought, not a turbo.
            Assert.Equal(1, Informations.Instance.Turbos);
        }

        [Fact]
        public void OffersBoughtWithCoinsGiveMagnetHealthAndPower()
        {
            Play.ToTitleMenu();
            CoinsBoard.Instance.AddCoins(1000);
            StartLevel(0, 5);
            Commands.Tap("Offers Button");
            Commands.Tap("Coin Magnet Offer");
            Commands.Tap("Extra Protection Offer");
            Commands.Tap("Extra Power Offer");
            // 1000 less 200 left means the three offers cost 800 together.
            Assert.Equal(200, CoinsBoard.Instance.Coins);
            Assert.True(Cart.Instance.IsMagnetOn);
            Assert.Equal(1.2f, Johnny.DamageMultiplyer);
            // His whole health takes 1/1.3 of the bar.
            Johnny.healthBar.TakeDamage(Johnny.health);
            // His full health costs 1/1.3 of the bar, about 0.769, leaving about 0.231.
            Assert.Equal(1 - 1 / 1.3f, Johnny.healthBar.Value, 3);

            // A second tap gives a feature back for its coins.
            Commands.Tap("Coin Magnet Offer");
            Assert.False(Cart.Instance.IsMagnetOn);
            Assert.Equal(400, CoinsBoard.Instance.Coins);
            Commands.Tap("Offers Done");
            Assert.False(Active("Offers Menu"));
        }

        [Fact]
        public void TheBossLevelSendsItsBossWhoFightsAndDiesAndEnemiesAheadComeWhenTheCameraTurns()
        {
            Play.ToTitleMenu();
            Informations.Instance.HelpHero = 101;
            Informations.Instance.UnlockHero(Heros.Dorothy);
            Informations.Instance.UnlockHero(Heros.Wilford);
            StartLevel(0, 14);
            Enemy boss = EnemyController.Instance.bigBoss;
            // Broken armor knocks him back, which the whole fight is watched for; his strike hurts
            // every hero at once.
            bool knockedBack = false;
            // Each call ORs into knockedBack whether the boss is playing gotheavyshot; the &&
            // false makes that part always false, so the result is done alone and any Until
            // wrapped in watch also watches the boss every frame.
            System.Func<bool, bool> watch = done => (knockedBack |= boss.animations[0].IsPlaying("gotheavyshot")) && false || done;
            Play.Until(() => watch(Johnny.healthBar.Value < 1), 90);
            Assert.True(boss.IsAlive);
            // Slots 0 and 3 on equal values shows one strike hurt both alike.
            Assert.Equal(Johnny.healthBar.Value, HeroController.Instance.hero[3].healthBar.Value);

            // Enemies sent ahead wait behind the alarm until the camera turns to them.
            EnemyForwardController.Instance.SendGeneralEnemies(1);
            Assert.False(Active("Forward Enemy 1"));
            Commands.Tap("Alarm Sign");
            Assert.True(Active("Forward Enemy 1"));
            Transform ahead = Commands.FindActive("Forward Enemy 1").transform;
            // Waits until the enemy is well on screen, left of 0.9 of the viewport width.
            Play.Until(() => CameraMover.Instance.cam.WorldToViewportPoint(ahead.position).x < 0.9f, 10);
            Commands.Tap("Forward Enemy 1");
            Assert.Empty(EnemyForwardController.Instance.aliveEnemies);
            Play.Until(() => CameraMover.Instance.CameraIsBack, 5);

            // Falling, he drops 3 to 5 coin bubbles.
            System.Func<int> bubbles = () => Host.Objects.Count(o => o.name == "Coin Bubble" && o.activeSelf);
            int before = 0;
            // A count is never negative, so the assignment only records; once the boss is dead
            // watch returns true and short-circuits it, leaving before at the count from the last
            // frame he was alive.
            Play.Until(() => watch(!boss.IsAlive) || (before = bubbles()) < 0, 60);
            Assert.True(knockedBack);
            Assert.InRange(bubbles() - before, 3, 5);
        }
    }
}
