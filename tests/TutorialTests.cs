/*
 * These xUnit tests drive the game through the Play, Host and Commands harness and check the
 * tutorials from the outside. Open loads a world-1 level the way its map icon does and skips any
 * video that plays first. Follow steps frames, records each new dialogue text in order and, every
 * fifteenth frame, either taps the box forward or hands the current text to a test's action. Touch
 * and OnScreen act on gameplay objects through the touch camera. The checks then look at the
 * recorded texts, inventory counts, tutorial flags and, after a restart, which gameplay type each
 * level opens as.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Player;
using SytaVel;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TutorialTests
    {
        /// <summary>
        /// Null means no active "Dialogue Text" object, which callers treat as no box being open;
        /// the last test relies on this after closing the box.
        /// </summary>
        static string BoxText()
        {
            GameObject text = Commands.FindActive("Dialogue Text");
            return text == null ? null : text.GetComponent<TextMesh>().text;
        }

        static bool Active(string name)
        {
            return Commands.FindActive(name) != null;
        }

        /// <summary>Opens a level of world 1 as its map icon does; returns its gameplay once it runs.</summary>
        static GameplayBase Open(int level)
        {
            // The previous controller is kept so that started only holds once a new one exists;
            // otherwise a gameplay left over from an earlier Open would end the wait at once.
            GameplayController last = GameplayController.Instance;
            GameController.Instance.SetWorldIndex(0);
            GameController.Instance.SetLevelIndex(level);
            SceneManager.Instance.LoadGameplay();
            Func<bool> started = () => GameplayController.Instance != null && GameplayController.Instance != last && Play.IsCurrent(SceneType.Gameplay);
            // The game's intro, or a hero's, plays before the level it leads to.
            Play.Until(() => Play.IsCurrent(SceneType.Video) || started());
            if (Play.IsCurrent(SceneType.Video))
            {
                // A video before level 0 must be the game's intro; on later levels it may be a
                // hero's intro, so only level 0 is checked.
                Assert.True(level > 0 || Active("IntroVideo"));
                Commands.Tap("Skip");
            }
            Play.Until(started);
            return GameplayController.Instance.CurrentGameplay;
        }

        /// <summary>A finger on the spot through the gameplay camera (enemies share one name).</summary>
        static void Touch(Component target)
        {
            // The centre of the collider's bounds is projected to screen space, so the tap lands
            // on this object even when several enemies share one name.
            Vector2 point = GameplayController.Instance.touchAgent.TouchingCamera.WorldToScreenPoint(target.GetComponent<Collider2D>().bounds.center);
            // Began and Ended arrive on separate frames, so the game reads them as one tap.
            Host.Touch(0, TouchPhase.Began, point);
            Host.Step();
            Host.Touch(0, TouchPhase.Ended, point);
            Host.Step();
        }

        static bool OnScreen(Component target)
        {
            float x = GameplayController.Instance.touchAgent.TouchingCamera.WorldToViewportPoint(target.transform.position).x;
            // Only the x of the viewport point is checked: a target at 0.95, near the right edge,
            // counts as off screen and is not touched.
            return x > 0.05f && x < 0.9f;
        }

        /// <summary>
        /// Runs the game until done, closing each box that a tap closes and otherwise doing, every
        /// half second, what the tutorial asks; returns the texts the box showed, in order.
        /// </summary>
        static List<string> Follow(Func<bool> done, Action<string> act)
        {
            List<string> said = new List<string>();
            Play.Until(() =>
            {
                string text = BoxText();
                // A text is added only when it differs from the last entry, so a box held for many
                // frames counts once; the same text coming back after another one is added again.
                if (text != null && (said.Count == 0 || said[said.Count - 1] != text))
                    said.Add(text);
                // Acting only on every fifteenth frame leaves frames between inputs for the game
                // to respond.
                if (Time.frameCount % 15 == 0)
                {
                    // While the skip sign shows, a tap advances the box and act is not called on
                    // that frame.
                    if (Active("Dialogue Skip Sign"))
                        Commands.Tap("Dialogue Box");
                    else
                        act(text);
                }
                return done();
            }, 300);
            return said;
        }

        [Fact]
        public void FirstLevelPlaysTheIntroThenTeachesStepByStepAndEndsInAWin()
        {
            Play.ToTitleMenu();
            Assert.IsType<GameplayTutorial>(Open(0));
            // Exactly one log entry may name the video scene, so the intro played once.
            Assert.Single(Host.Log, "Loaded scene: VideoPlayer");

            Hero johnny = HeroController.Instance.hero[0];
            List<string> said = Follow(() => GameplayController.Instance.Won, text =>
            {
                if (text == Localization.GetText(Strings.Hold_the_shield_icon_to_defend_yourself_against_the_enemy))
                    Commands.Hold("Cover Bar", 1);
                else if (text == Localization.GetText(Strings.Boost_your_speed_by_holding_the_speed_icon))
                    Commands.Hold("Horse Bar", 3);
                else if (text == Localization.GetText(Strings.Tap_on_the_danger_sign_to_see_the_danger_in_front))
                    Commands.Tap("Alarm Sign");
                else if (text == Localization.GetText(Strings.Tap_on_the_TNT_barrels))
                {
                    // Nothing lays barrels on the road ahead, so the ambusher is shot instead.
                    EnemyForward ahead = EnemyForwardController.Instance.generalEnemies.FirstOrDefault(e => e.IsActive);
                    if (ahead != null && OnScreen(ahead))
                        Touch(ahead);
                }
                else if (Active("Gun Jam Sign 0"))
                    Commands.Tap("Gun Jam Sign 0");
                else if (Active("Tutorial Hand"))
                {
                    // The hand points at Johnny, then at the enemy he is to shoot.
                    Enemy enemy = EnemyController.Instance.activeEnemies.FirstOrDefault(e => e.IsAlive && OnScreen(e));
                    if (!UIManager.Instance.IsHeroSelected(johnny))
                        Commands.Tap("Johnny");
                    else if (enemy != null)
                        Touch(enemy);
                }
            });

            Strings[] steps =
            {
                Strings.Tap_on_your_hero_to_select, Strings.Now_Tap_on_the_vicous_enemy,
                Strings.Johnny_will_automatically_shoot_him_until_the_enemy_is_eliminated,
                Strings.Do_you_see_that_red_exclamation_mark_on_his_head, Strings.Hold_the_shield_icon_to_defend_yourself_against_the_enemy,
                Strings.Good_Job, Strings.Now_Finish_him, Strings.Great, Strings.Shield_meter_recharges_gradually,
                Strings.They_are_ganging_up_on_you, Strings.Boost_your_speed_by_holding_the_speed_icon,
                Strings.Oh_Johnnys_gun_jammed, Strings.Tap_on_him_repeatedly_to_unjam_it,
                Strings.Johnny_can_fight_enemies_automatically_while_you_are_handling_other_things,
                Strings.Woooow_Did_you_see_that, Strings.Tap_on_the_danger_sign_to_see_the_danger_in_front,
                Strings.Tap_on_the_TNT_barrels, Strings.Congratulations, Strings.You_survived_another_day_in_wild_west,
            };
            int at = 0;
            foreach (Strings step in steps)
            {
                // Each search starts where the last match was found, so the steps must appear in
                // this order, with other texts allowed between them. For example, with said = [A,
                // X, B], A is found at 0 and B at 2.
                at = said.IndexOf(Localization.GetText(step), at);
                Assert.True(at >= 0, "never said " + step);
            }
            // After the win, the score panel must be showing.
            Assert.True(Active("Score Panel"));
        }

        [Fact]
        public void TntAndTurboTutorialsGiveTheirFreeItemAndRunOnlyOnce()
        {
            string data = Play.ToTitleMenu();
            int coins = CoinsBoard.Instance.Coins;
            // The turbo lesson's level is found by its type rather than by a fixed index.
            int turbo = Array.FindIndex(GameController.Instance.worlds[0].levels, l => l.type == GameplayType.TurboTutorial);
            // Level 2 must open as the TNT lesson, which the assert below checks.
            foreach (int level in new[] { 2, turbo })
            {
                // The turbo lesson has Tucco, Wilford, Johnny and Dorothy rage in turn: they join
                // the cart on the levels before it that their intros lead to.
                if (level == turbo)
                    foreach (UnlockHeroesLevel join in GameplayController.Instance.unlockHeroes)
                        if (join.levelIndex < turbo)
                            Open(join.levelIndex);
                GameplayBase tutorial = Open(level);
                bool tnt = tutorial is TNTTutroial;
                Assert.True(tnt || tutorial is TurboTutroial);
                // Set only when the coin request shows the FREE price and is tapped; each lesson
                // must reach this at least once.
                bool free = false;
                // The loop ends when the current gameplay becomes levelGameplay, that is, when
                // normal play takes over from the lesson.
                Follow(() => GameplayController.Instance.CurrentGameplay == GameplayController.Instance.levelGameplay, text =>
                {
                    if (Active("Coin Request") && Commands.FindActive("Coin Request Price").GetComponent<TextMesh>().text == Localization.GetText(Strings.FREE))
                    {
                        free = true;
                        Commands.Tap("Coin Request");
                    }
                    else if (!Active("Tutorial Hand"))
                        return;
                    else if (text == Localization.GetText(Strings.Just_tap_on_the_green_plus_sign))
                        Commands.Tap(tnt ? "TNT Plus" : "Turbo Plus");
                    else if (tnt)
                        Commands.Tap("TNT Slot");
                    else
                    {
                        // Only the hero being taught takes taps.
                        Hero hero = HeroController.Instance.hero.First(h => h.IsActive && h.myCollider.enabled);
                        // Each round taps the taught hero twice.
                        Commands.Tap(hero.name);
                        Commands.Tap(hero.name);
                    }
                });
                Assert.True(free);
            }
            Assert.True(Informations.Instance.TNTTutorialDone && Informations.Instance.TurboTutorialDone);
            // Both items end at three and the coins are unchanged, since the item the lesson gave
            // was free.
            Assert.Equal(3, Informations.Instance.TNTs);
            Assert.Equal(3, Informations.Instance.Turbos);
            Assert.Equal(coins, CoinsBoard.Instance.Coins);

            // After a restart both levels play as designed.
            Play.ToTitleMenu(data);
            Assert.IsType<LevelGameplay>(Open(2));
            Assert.IsType<LevelGameplay>(Open(turbo));
        }

        [Fact]
        public void TesterShowsTheCurrentLanguagesTextAndLSwitchesTheLanguage()
        {
            Play.Start(scene: "Tester");
            // One step lets the Tester scene start before its object is looked up.
            Host.Step();
            Tester tester = Commands.FindActive("Tester").GetComponent<Tester>();

            Commands.Tap("Show");
            // The first Show must display farsiText; after L the language postfix is "en" and Show
            // displays enText.
            Assert.Equal(tester.farsiText, BoxText());
            Host.Key(KeyCode.L);
            Host.Step();
            Assert.Equal("en", Localization.Instance.CurrentStringTable.languagePostfix);
            Commands.Tap("Show");
            Assert.Equal(tester.enText, BoxText());

            // Tapping the box closes it, so no dialogue text stays active.
            Commands.Tap("Dialogue Box");
            Assert.Null(BoxText());
        }
    }
}
