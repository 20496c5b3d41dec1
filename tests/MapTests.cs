/*
 * Walks the worlds map and levels map by taps and drags and checks what they show and where they
 * lead. Progress writes world 1 stars as finished levels and returns the data dir; ToWorldsMap
 * reloads that save into the title menu and taps Play, and ToLevelsMap goes on with Next. Until
 * waits on both Unity's loaded level name and SceneManager's current type, so each scene change is
 * complete before the test acts.
 */
using System.Linq;
using SytaVel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Player;

namespace Game.Tests
{
    public class MapTests
    {
        /// <summary>Saves stars for the first levels of world 1 as finishing them does; returns the data dir.</summary>
        static string Progress(params int[] stars)
        {
            string data = Play.ToTitleMenu();
            for (int i = 0; i < stars.Length; i++)
            {
                Informations.Instance.SetLevelInfo(0, i, stars[i], 30, 100);
                // Finishing each level opens the next, so n entries leave level n+1 current;
                // Progress(1, 3, 2, 1, 2) leaves index 5, Level 6, current.
                Informations.Instance.LevelFinishedSuccessfully(0, i);
            }
            return data;
        }

        static string Text(string name)
        {
            return Commands.FindActive(name).GetComponent<Text>().text;
        }

        static void ToWorldsMap(string data)
        {
            Play.ToTitleMenu(data);
            Commands.Tap("Play");
            Until(SceneType.WorldMap, "WorldsMap");
        }

        /// <summary>Runs until that scene is loaded and has told SceneManager it is ready.</summary>
        static void Until(SceneType type, string scene)
        {
            // The name alone would pass while SceneManager is still on the old scene, so both must
            // hold.
            Play.Until(() => Application.loadedLevelName == scene && Play.IsCurrent(type));
        }

        static string Message()
        {
            // Half a second lets a message box open; null means none did.
            Host.Run(0.5f);
            GameObject box = Commands.FindActive("Message Box");
            return box == null ? null : box.GetComponent<MessageBox>().text.text;
        }

        [Fact]
        public void WorldMapShowsProgressAndOpensOnlyOpenWorlds()
        {
            ToWorldsMap(Progress(3, 2, 1));

            Assert.Equal(Localization.GetText(Strings.World_1_Title), Text("World 1 Title"));
            Assert.Equal("3/15", Text("World 1 Levels"));
            // Progress(3, 2, 1) gives 3 of 15 levels and 3 + 2 + 1 = 6 of 45 stars, three per
            // level.
            Assert.Equal("6/45", Text("World 1 Stars"));
            Assert.Equal("0/10", Text("World 2 Levels"));
            Assert.Equal("0/0", Text("World 3 Stars"));

            // A leftward drag of 600 moves one world on, here to world 2, which is locked.
            Commands.Drag("Touch Pad", -600, 0);
            Commands.Tap("Next");
            Assert.Equal(Localization.GetText(Strings.ThisWorldIsBeyondYourReach), Message());
            Commands.Tap("OK");

            Commands.Drag("Touch Pad", -600, 0);
            Commands.Tap("Next");
            Assert.Equal(Localization.GetText(Strings.Under_construction_Comming_Soon), Message());
            Commands.Tap("OK");

            // Two rightward drags come back from world 3 to world 1, whose Next loads Map1.
            Commands.Drag("Touch Pad", 600, 0);
            Commands.Drag("Touch Pad", 600, 0);
            Commands.Tap("Next");
            Until(SceneType.LevelsMap, "Map1");

            Commands.Tap("Back");
            Until(SceneType.WorldMap, "WorldsMap");
            Commands.Tap("Back");
            Until(SceneType.TitleMenu, "TitleMenu");
        }

        static void ToLevelsMap(string data)
        {
            ToWorldsMap(data);
            Commands.Tap("Next");
            Until(SceneType.LevelsMap, "Map1");
        }

        /// <summary>Drags the map one level per drag (forward for a positive count) and lets it settle.</summary>
        static void Swipe(int levels)
        {
            for (int i = 0; i < System.Math.Abs(levels); i++)
            {
                // A leftward drag moves forward a level, a rightward one back.
                Commands.Drag("Sky", levels > 0 ? -400 : 400, 0);
                // One second for the map to settle before its position is checked.
                Host.Run(1);
            }
        }

        static bool Centred(string level)
        {
            // A level counts as centred within 1 world unit of x = 0.
            return Mathf.Abs(Commands.FindActive(level).transform.position.x) < 1;
        }

        static bool[] FullStars(int level)
        {
            // One entry per star, true where it shows the full star sprite.
            return MapController.Instance.levels[level].stars.Select(s => s.sprite == MapController.Instance.fullStar).ToArray();
        }

        [Fact]
        public void LevelsMapShowsStatesScrollsAndStartsOnlyOpenLevels()
        {
            ToLevelsMap(Progress(1, 3, 2, 1, 2));
            Commands.Tap("Back");
            Until(SceneType.WorldMap, "WorldsMap");
            Commands.Tap("Next");
            Until(SceneType.LevelsMap, "Map1");

            LevelIcon[] levels = MapController.Instance.levels;
            Assert.Equal(LevelState.Passed, levels[1].infoTablet.LevelState);
            Assert.Equal(new[] { true, true, true }, FullStars(1));
            // Level index 4 was saved with 2 stars, so only the first two are full.
            Assert.Equal(new[] { true, true, false }, FullStars(4));
            Assert.Equal(LevelState.Current, levels[5].infoTablet.LevelState);
            Assert.Null(Commands.FindActive("Level 6 Stars"));
            Assert.Equal(LevelState.Locked, levels[6].infoTablet.LevelState);
            Assert.NotNull(Commands.FindActive("Level 7 Lock"));
            Assert.Equal("7", levels[6].infoTablet.levelTitle[0].text);
            // The map opens centred on the current level.
            Assert.True(Centred("Level 6"));

            Swipe(1);
            Assert.True(Centred("Level 7"));
            Commands.Tap("Level 7");
            // A locked level only plays its lock animation; two seconds later the map is still
            // current.
            Assert.True(levels[6].infoTablet.lockAnimation.IsPlaying("move"));
            Host.Run(2);
            Assert.Equal(SceneType.LevelsMap, SceneManager.Instance.CurrentSceneType);

            // From Level 7 back two levels to Level 5.
            Swipe(-2);
            Assert.True(Centred("Level 5"));
            Commands.Tap("Level 5");
            Play.Until(() => SceneManager.Instance.CurrentSceneType == SceneType.Gameplay);
            // Level 5 is index 4: indexes start at 0.
            Assert.Equal(4, GameController.Instance.LevelIndex);
            Play.Until(() => Play.IsCurrent(SceneType.Gameplay));
        }

        [Fact]
        public void IntroVideoPlaysBeforeItsLevelAndBackLandsOnTheMap()
        {
            // Three levels done leave Level 4 current, with Wilford still locked.
            ToLevelsMap(Progress(1, 1, 1));

            Commands.Tap("Level 4");
            Until(SceneType.Video, "VideoPlayer");
            Assert.NotNull(Commands.FindActive("WilfordIntro"));
            Play.Until(() => SceneManager.Instance.CurrentSceneType == SceneType.Gameplay);
            Assert.Equal(3, GameController.Instance.LevelIndex);

            // The store's back (GoToPreviousScene) after a video or gameplay opens the map.
            SceneManager.Instance.GoToPreviousScene();
            Until(SceneType.LevelsMap, "Map1");
            Assert.True(Centred("Level 4"));

            // Wilford's video is skipped once he is unlocked; the intro plays only while level 1 leads.
            Informations.Instance.UnlockHero(Heros.Wilford);
            Commands.Tap("Level 4");
            Play.Until(() => SceneManager.Instance.CurrentSceneType == SceneType.Gameplay);
            SceneManager.Instance.GoToPreviousScene();
            Until(SceneType.LevelsMap, "Map1");
            // From Level 4 back three levels to Level 1.
            Swipe(-3);
            Commands.Tap("Level 1");
            Play.Until(() => SceneManager.Instance.CurrentSceneType == SceneType.Gameplay);
            Assert.Equal(0, GameController.Instance.LevelIndex);
            // One VideoPlayer load in the log: only the first Level 4 tap played a video.
            Assert.Single(Host.Log, "Loaded scene: VideoPlayer");
        }
    }
}
