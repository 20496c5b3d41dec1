using System.Collections.Generic;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GameplayTests
    {
        /// <summary>Into a level, as the levels map opens one with no video before it.</summary>
        static void StartLevel(int world, int level)
        {
            GameController.Instance.SetWorldIndex(world);
            GameController.Instance.SetLevelIndex(level);
            Random.InitState(level);
            WaitForLevel(() => SceneManager.Instance.LoadScene(SceneType.Gameplay));
        }

        /// <summary>From the title menu into a world 2 level, John's hero and gun raised to level 4 as a world 2 player would have.</summary>
        static void StartWorld2Level(int level)
        {
            Play.ToTitleMenu();
            Informations.Instance.SetHeroLevel(Heros.John, 4);
            Informations.Instance.SetSelectedGunLevel(Heros.John, 4);
            StartLevel(1, level);
        }

        /// <summary>Runs what loads a level and waits for its first enemy.</summary>
        static void WaitForLevel(System.Action load)
        {
            GameplayController last = GameplayController.Instance;
            load();
            Play.Until(() => GameplayController.Instance != last && Play.IsCurrent(SceneType.Gameplay) && EnemyController.Instance.activeEnemies.Count > 0);
        }

        /// <summary>Saves world 1's levels from first up to (not including) end as won with 3 stars.</summary>
        static void Finished(int first, int end)
        {
            for (int i = first; i < end; i++)
            {
                Informations.Instance.SetLevelInfo(0, i, 3, 10, 0);
                Informations.Instance.LevelFinishedSuccessfully(0, i);
            }
        }

        static Hero Hero(int index)
        {
            return HeroController.Instance.hero[index];
        }

        static bool Active(string name)
        {
            return Commands.FindActive(name) != null;
        }

        [Fact]
        public void LevelSendsItsGroupsInOrderAndHeroesShootAloneOrAtTheEnemyTapped()
        {
            // Map1_004: three runners, a wave change, then big runners; heroes shoot by themselves.
            Play.ToTitleMenu();
            StartLevel(0, 3);
            HashSet<Enemy> sent = new HashSet<Enemy>();
            Play.Until(() =>
            {
                sent.UnionWith(EnemyController.Instance.activeEnemies);
                return sent.Any(e => e.type == EnemyType.BigRunner);
            }, 90);
            Assert.Equal(3, sent.Count(e => e.type == EnemyType.Runner && !e.IsAlive));

            // Map1_006 lets the player choose: untouched heroes hold fire, a tapped hero locks on the
            // enemy tapped next and shoots it down.
            StartLevel(0, 5);
            Play.Until(() => EnemyController.Instance.activeEnemies[0].PosInScene > 0.5f);
            Host.Run(3);
            Assert.Equal(EnemyController.Instance.activeEnemies.Count, EnemyController.Instance.GetAliveEnemiesCount());
            Assert.False(Hero(0).sfxManager.shoot.isPlaying);
            Commands.Tap("Johnny");
            Assert.True(UIManager.Instance.IsHeroSelected(Hero(0)));
            Enemy runner = Commands.FindActive("Runner(Clone)").GetComponent<Enemy>();
            Commands.Tap("Runner(Clone)");
            Assert.True(Hero(0).LockedOnEnemy);
            // He holds fire until that enemy comes within his gun's range.
            Play.Until(() => Hero(0).sfxManager.shoot.isPlaying, 10);
            Assert.True(runner.PosInScene > 1 - Hero(0).gun.fireRange);
            Play.Until(() => !runner.IsAlive);

            // A runner shot through his armor is shot dead during that reaction, and falls at once.
            Enemy next = null;
            Play.Until(() => (next = EnemyController.Instance.activeEnemies.FirstOrDefault(e => e.type == EnemyType.Runner && e.animations[0].IsPlaying("run"))) != null);
            next.Damage(next.armor.resistances[0]);
            Assert.True(next.animations[0].IsPlaying("gotheavyshot"));
            for (int i = 1; i < next.armor.resistances.Length; i++)
                next.Damage(next.armor.resistances[i]);
            Assert.False(next.IsAlive);
        }

        [Fact]
        public void EnemiesHurtTheHeroesAnInjuredHeroRevivesAndATappedHeroUnjams()
        {
            // Dorothy rides with Johnny in Map1_006, where the heroes hold fire and the enemies close in.
            Play.ToTitleMenu();
            Informations.Instance.UnlockHero(Heros.Dorothy);
            StartLevel(0, 5);
            Hero johnny = Hero(0), dorothy = Hero(3);
            Assert.True(dorothy.IsActive);
            dorothy.GunJam();
            Play.Until(() => Active("Gun Jam Sign 3"));
            for (int i = 0; i < 3; i++)
                Commands.Tap("Dorothy");
            Play.Until(() => !dorothy.IsGunJammed, 2);

            Play.Until(() => johnny.healthBar.Value < 1 || dorothy.healthBar.Value < 1, 60);
            // Johnny is one hit from going down: he is injured, and revives with Dorothy still up.
            johnny.healthBar.TakeDamage(johnny.health * johnny.healthBar.Value - 0.5f);
            Play.Until(() => johnny.IsInjured, 60);
            Play.Until(() => Active("Health Need Sign 0"));
            Play.Until(() => !johnny.IsInjured, 10);
            Assert.Equal(1, johnny.healthBar.Value);
        }

        [Fact]
        public void AKilledEnemyPaysItsCoinsThroughACoinBubble()
        {
            Play.ToTitleMenu();
            StartLevel(0, 1);
            Play.Until(() => Active("Coin Bubble"), 60);
            Assert.Equal(0, CoinsBoard.Instance.Coins);
            Commands.Tap("Coin Bubble");
            int runnerCoins = CoinsSettings.Instance.GetCoinsForEnemy(EnemyType.Runner);
            Play.Until(() => CoinsBoard.Instance.Coins == runnerCoins, 2);
            Play.Until(() => CoinsBoard.Instance.coinsText.text == runnerCoins.ToString(), 2);
        }

        [Fact]
        public void PauseResumesAndAsksBeforeRestartMenuOrStore()
        {
            Play.ToTitleMenu();
            StartLevel(0, 1);
            Commands.Tap("Pause Button");
            Assert.Equal(0, Time.timeScale);
            Assert.True(Active("Pause Panel"));
            Commands.Tap("Resume Button");
            Assert.Equal(1, Time.timeScale);
            Assert.False(Active("Pause Panel"));

            foreach (string button in new[] { "Restart Button", "Store Button", "Menu Button" })
            {
                Commands.Tap("Pause Button");
                Commands.Tap(button);
                Assert.True(Active("Message Box"));
                Assert.Equal(SceneType.Gameplay, SceneManager.Instance.CurrentSceneType);
                Commands.Tap("No");
                Assert.True(Active("Pause Panel"));
                Commands.Tap("Resume Button");
            }
            Commands.Tap("Pause Button");
            Commands.Tap("Menu Button");
            Commands.Tap("Yes");
            Assert.Equal(SceneType.LevelsMap, SceneManager.Instance.CurrentSceneType);
            Assert.Equal(1, Time.timeScale);
        }

        [Fact]
        public void EveryHeroDownLosesTheLastEnemyDeadWinsAndContinueShowsAnotherGameOncePerAdDelay()
        {
            string data = Play.ToTitleMenu();
            StartLevel(0, 1);
            Hero johnny = Hero(0);
            johnny.healthBar.TakeDamage(johnny.health - 0.5f);
            // Alone on the cart, an injured Johnny has 30 s before he falls off and the level is lost.
            Play.Until(() => johnny.IsInjured, 60);
            Play.Until(() => Active("Score Panel"), 40);
            Assert.False(GameplayController.Instance.Won);
            Assert.Equal(0, GameController.Instance.CurrentLevel.Stars);

            WaitForLevel(() => Commands.Tap("Score Restart"));
            Play.Until(() => Active("Score Panel"), 120);
            Assert.True(GameplayController.Instance.Won);
            int stars = GameplayController.Instance.Stars;
            Assert.InRange(stars, 1, 3);
            Assert.Equal(stars.ToString(), Commands.FindActive("Score Stars").GetComponent<TextMesh>().text);
            Assert.Equal(2, Informations.Instance.LastLevelOpened);
            // A minute of play has passed and the ad stand-in has no video ad, so Continue shows
            // another game first; its back button goes on to the levels map.
            GeneralSettings.Instance.AdDelay = 60;
            Assert.True(Time.time >= 60);
            Commands.Tap("Score Continue");
            Play.Until(() => Active("Other Game Back"));
            Host.Step();
            Assert.Equal(16, Commands.FindActive("Poster").GetComponent<UnityEngine.UI.Image>().sprite.texture.width);
            Commands.Tap("Other Game Back");
            Play.Until(() => Play.IsCurrent(SceneType.LevelsMap));
            // Within AdDelay of that ad, Continue goes straight to the levels map.
            StartLevel(0, 1);
            johnny = Hero(0);
            johnny.healthBar.TakeDamage(johnny.health - 0.5f);
            Play.Until(() => Active("Score Panel"), 80);
            Commands.Tap("Score Continue");
            Play.Until(() => Play.IsCurrent(SceneType.LevelsMap));
            Assert.DoesNotContain(Host.Log.Skip(Host.Log.IndexOf("play sytavel ad") + 1), l => l == "play sytavel ad");

            // After a restart the stars, the time and the opened level are still there.
            int time = GameController.Instance.CurrentLevel.Time;
            Assert.True(time > 0);
            Play.ToTitleMenu(data);
            Assert.Equal(stars, Informations.Instance.GetLevelStars(0, 1));
            Assert.Equal(time, Informations.Instance.GetLevelInfo(0, 1).Time);
            Assert.Equal(2, Informations.Instance.LastLevelOpened);
        }

        [Fact]
        public void AHerosIntroLevelBringsHimAndPassingTheLeadingLevelUnlocksTheNextOnTheMap()
        {
            Play.ToTitleMenu();
            Finished(0, 3);
            Assert.False(Informations.Instance.IsHeroUnlocked(Heros.Wilford));
            StartLevel(0, 3);
            Assert.True(Informations.Instance.IsHeroUnlocked(Heros.Wilford));
            Assert.True(Hero(1).IsActive);

            Play.Until(() => Active("Score Panel"), 120);
            Assert.True(GameplayController.Instance.Won);
            Assert.True(MapController.levelAdvance);
            Commands.Tap("Score Continue");
            Play.Until(() => Play.IsCurrent(SceneType.LevelsMap));
            Assert.False(MapController.levelAdvance);
            Assert.False(SceneManager.Instance.CurrentScene.touchAgent.enabled);

            // With the rest of world 1 done, world 2's first level leads, and passing it opens the next.
            Finished(4, GameController.Instance.worlds[0].levels.Length);
            StartLevel(1, 0);
            Play.Until(() => Active("Score Panel"), 120);
            Assert.True(GameplayController.Instance.Won);
            Assert.True(MapController.levelAdvance);
        }

        [Fact]
        public void ACowAHedgehogAndADrummerAttackAndFallToTheShotsOfTheHeroAndTheDrumsShieldTheOthers()
        {
            // Map2_003: a drummer riding a cow, a cow and a hedgehog, and heroes who hold fire until told.
            StartWorld2Level(2);
            HashSet<EnemyType> attacked = new HashSet<EnemyType>();
            Play.Until(() =>
            {
                foreach (Enemy e in EnemyController.Instance.activeEnemies)
                {
                    bool drums = e.animations[0].IsPlaying("drumming");
                    if (drums || e.animations[0].IsPlaying("hit") || e is HedgehogEnemy && ((HedgehogEnemy)e).shellAnimations.IsPlaying("shoot"))
                        attacked.Add(e.type);
                    // While the drummer plays, shots do a tenth of their damage and the others wear a bubble.
                    Assert.True(!drums || EnemyController.Instance.damageK == 0.1f && Active("Protection Bubble"));
                }
                return attacked.Count == 3;
            }, 40);
            foreach (string name in new[] { "Drummer(Clone)", "Cow(Clone)", "Hedgehog(Clone)" })
            {
                // Johnny, tapped, shoots the enemy tapped next until it falls, in sight; a hedgehog in its
                // shell is no target.
                Enemy enemy = Commands.FindActive(name).GetComponent<Enemy>();
                Play.Until(() => !enemy.IsInvincinle);
                Commands.Tap("Johnny");
                Commands.Tap(name);
                Play.Until(() => !enemy.IsAlive, 30);
                Assert.True(enemy.IsActive);
            }
            Assert.Equal(1, EnemyController.Instance.damageK);

            // A drummer blown up by TNT while drumming stops the drums: the hedgehog coming behind,
            // out of the blast, loses his bubble.
            Informations.Instance.TNTTutorialDone = true;
            Informations.Instance.TNTs = 1;
            StartLevel(1, 2);
            Play.Until(() => EnemyController.Instance.activeEnemies.Any(e => e.animations[0].IsPlaying("drumming")), 40);
            Commands.Tap("TNT Slot");
            Commands.Tap("TNT Barrel");
            Host.Step();
            Assert.True(EnemyController.Instance.activeEnemies.Single(e => e.type == EnemyType.Hedgehog).IsAlive);
            Assert.Equal(1, EnemyController.Instance.damageK);
            Assert.False(Active("Protection Bubble"));
        }

        [Fact]
        public void AShotDownWizardIsDeadAsHeFallsAndTheLevelEndsWithItsLastEnemy()
        {
            // Map2_001: three runners, then a wizard and two runners; the heroes shoot by themselves.
            StartWorld2Level(0);
            Enemy wizard = null;
            Play.Until(() => (wizard = EnemyController.Instance.activeEnemies.FirstOrDefault(e => e.type == EnemyType.Wizard && e.animations[0].IsPlaying("gotkilled"))) != null, 120);
            Assert.False(wizard.IsAlive);
            // Once the runners are down too, the scene is clear and the level is won.
            Play.Until(() => EnemyController.Instance.activeEnemies.All(e => e == wizard || !e.IsAlive), 30);
            Play.Until(() => Active("Score Panel"), 1);
        }

        [Fact]
        public void ARandomLevelKeepsSendingEnemies()
        {
            Play.ToTitleMenu();
            StartLevel(1, 9);
            Assert.True(RandomGameplay.Instance.enabled);
            Assert.True(Active("Alarm Sign"));
            HashSet<Enemy> sent = new HashSet<Enemy>();
            Play.Until(() =>
            {
                sent.UnionWith(EnemyController.Instance.activeEnemies);
                return sent.Count > RandomGameplay.Instance.maxAliveEnemies;
            }, 60);
            Assert.False(Active("Score Panel"));
        }
    }
}
