/*
 * Title menu tests that start the game to the title menu, tap its buttons by name through
 * Player.Commands and check scene requests, the black screen, settings, language, free coins, the
 * message box, the other-game page, music and sounds, and the touch-driven hand. Find returns a
 * component of a named active object, and TouchAndLift presses and lifts one finger over two
 * frames. Some tests restart on the same data folder to check what the game saved.
 */
using System.Collections.Generic;
using SytaVel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player.Commands;

namespace Game.Tests
{
    public class TitleMenuTests
    {
        static T Find<T>(string name) where T : Component
        {
            return FindActive(name).GetComponent<T>();
        }

        [Fact]
        public void PlayAsksForTheWorldMapAndStoreForTheStoreAtItsDefaultSection()
        {
            Play.ToTitleMenu();
            // The request is visible at once: SceneManager reports Store and the default Coins
            // section before the scene has loaded.
            Tap("Store");
            Assert.Equal(SceneType.Store, SceneManager.Instance.CurrentSceneType);
            Assert.Equal(StoreSections.Coins, SceneManager.Instance.StoreSection);

            // A fresh start, since the store request has already left the title menu.
            Play.ToTitleMenu();
            Tap("Play");
            Assert.Equal(SceneType.WorldMap, SceneManager.Instance.CurrentSceneType);
        }

        [Fact]
        public void TheTitleMenuClearsTheBlackScreenWhenItComesUp()
        {
            Play.ToTitleMenu();
            // The black screen gets up to 2 seconds of game to clear, both on first arrival and
            // after returning from the world map.
            Play.Until(() => FindActive("Black Screen") == null, 2);
            Assert.False(Common.Instance.IsBlack());

            Tap("Play");
            Play.Until(() => Play.IsCurrent(SceneType.WorldMap));
            Tap("Back");
            Play.Until(() => Play.IsCurrent(SceneType.TitleMenu));
            Play.Until(() => FindActive("Black Screen") == null, 2);
            Assert.False(Common.Instance.IsBlack());
        }

        [Fact]
        public void SettingsShowAndStoreTheVolumesAndCreditsRollUntilClosed()
        {
            Play.ToTitleMenu();
            // Set before the window opens, so the music slider reads 0.25 while the untouched SFX
            // volume shows 1.
            PlayerPrefs.SetFloat("musicvol", 0.25f);
            Tap("Settings");
            SettingsWindow window = Find<SettingsWindow>("Settings Window");
            Assert.Equal(0.25f, window.musicSlider.value);
            Assert.Equal(1f, window.sfxSlider.value);

            // The sliders are 200 wide: half their width is half the volume.
            Drag("Music Slider", 100, 0);
            // SFX goes from 1 down by 50 of 200 to 0.75, and music from 0.25 up by 100 to 0.75 as
            // well, so both mixers get the same level.
            Drag("SFX Slider", -50, 0);
            float music, sfx;
            GameController.Instance.masterMixer.GetFloat("Vol", out music);
            GameController.Instance.sfxMixer.GetFloat("Vol", out sfx);
            Assert.Equal(0.75f, PlayerPrefs.GetFloat("musicvol"), 3);
            Assert.Equal(0.75f, PlayerPrefs.GetFloat("sfxvol"), 3);
            Assert.Equal(-20f, music, 2);
            Assert.Equal(-20f, sfx, 2);

            // Credits hide the settings content and scroll the roll; after two seconds it is over
            // 100 above startY.
            Tap("Credits");
            Assert.False(window.contentGameObject.activeSelf);
            RectTransform roll = window.credits.contentTransform;
            Host.Run(2);
            float y = roll.anchoredPosition.y;
            Assert.True(y > window.credits.startY + 100);
            // Past endY it starts over from startY.
            Host.Run(8.5f);
            Assert.True(roll.anchoredPosition.y < y);

            // Closing takes two taps: the first ends the credits and shows the content again, the
            // second hides the window.
            Tap("Settings Close");
            Assert.False(window.credits.IsActive);
            Assert.True(window.contentGameObject.activeInHierarchy);
            Tap("Settings Close");
            Assert.False(window.myGameObject.activeSelf);
        }

        [Fact]
        public void LanguageSwitchesEveryTextAndTheVersionShowsSlashesInFarsi()
        {
            Play.ToTitleMenu();
            Assert.Equal("fa", Localization.Instance.CurrentStringTable.languagePostfix);
            Tap("Settings");
            Text version = Find<Text>("Version Text");
            Assert.Equal(string.Format(Localization.GetText(Strings.Ver_1100), "1/0"), version.text);
            // Each active localized text is recorded before the switch, at least five, so each can
            // be checked to change and to equal its tag's text in the new language formatted with
            // its data.
            Dictionary<TextLocalizer, string> before = new Dictionary<TextLocalizer, string>();
            foreach (GameObject go in Host.Objects)
                if (go.activeInHierarchy && go.GetComponent<TextLocalizer>() != null)
                    before[go.GetComponent<TextLocalizer>()] = go.GetComponent<Text>().text;
            Assert.True(before.Count >= 5);

            Tap("Language");
            Assert.Equal("en", Localization.Instance.CurrentStringTable.languagePostfix);
            foreach (KeyValuePair<TextLocalizer, string> label in before)
            {
                string text = label.Key.GetComponent<Text>().text;
                Assert.NotEqual(label.Value, text);
                Assert.Equal(string.Format(Localization.GetText(label.Key.Tag), label.Key.data ?? new string[0]), text);
            }
            Tap("Settings Close");
            Tap("Settings");
            // The version text is rebuilt when the window opens again, now in the English form.
            Assert.Equal("Ver 1.0", version.text);
        }

        [Fact]
        public void AFreeCoinTaskPaysOnceWhenTheGameComesBackAndStaysDone()
        {
            string data = Play.ToTitleMenu();
            Tap("Free Coins");
            FreeCoinSlot instagram = Find<FreeCoinSlot>("Free Coin Slot 1");
            FreeCoinSlot video = Find<FreeCoinSlot>("Free Coin Slot 2");
            Assert.False(instagram.tikSprite.enabled);
            Assert.Equal(video.disabledColor, video.backImage.color);
            Assert.False(video.tikSprite.enabled);

            // No ad to show: nothing is paid or said.
            Tap("Free Coin Slot 2");
            Host.Run(0.2f);
            Assert.Null(FindActive("OK"));

            // The first task opens its link, as the log shows, and pays 100 coins when its OK is
            // tapped.
            Tap("Free Coin Slot 1");
            Play.Until(() => FindActive("OK") != null);
            Assert.Contains(Host.Log, l => l == "OpenURL: https://instagram.example/cartheroes");
            Tap("OK");
            Assert.Equal(100, Informations.Instance.Coins);
            Assert.True(instagram.tikSprite.enabled);

            // A second tap on a finished task only reports it as already paid; coins stay at 100,
            // and after the restart the tick remains.
            Tap("Free Coin Slot 1");
            Play.Until(() => FindActive("OK") != null);
            Assert.Equal(Localization.GetText(Strings.AlreadyGetPaid), Find<Text>("Message Text").text);
            Tap("OK");
            Assert.Equal(100, Informations.Instance.Coins);

            Play.ToTitleMenu(data);
            Tap("Free Coins");
            Assert.True(Find<FreeCoinSlot>("Free Coin Slot 1").tikSprite.enabled);
            Assert.Equal(100, Informations.Instance.Coins);
        }

        [Fact]
        public void TheMessageBoxRunsTheAnswersCallback()
        {
            Play.ToTitleMenu();
            MessageBox box = Common.Instance.messageBox;
            string said = "";
            // Each callback appends to said, so "no yes ok" proves each answer ran its own
            // callback once and in order.
            box.Ask("Sure?", () => said += "yes ", () => said += "no ");
            // Ask shows Yes and No but no OK; ShowMessage shows OK but no Yes.
            Assert.Null(FindActive("OK"));
            Tap("No");
            box.Ask("Sure?", () => said += "yes ", () => said += "no ");
            Tap("Yes");
            box.ShowMessage("Done", () => said += "ok");
            Assert.Null(FindActive("Yes"));
            Assert.Equal("Done", Find<Text>("Message Text").text);
            Tap("OK");
            Assert.Equal("no yes ok", said);
            Assert.False(box.myGameObject.activeSelf);
        }

        [Fact]
        public void WithNoVideoAdTheSceneLoadShowsAnotherGameFirst()
        {
            Play.ToTitleMenu();
            // With the catalog loaded, the ad delay at zero and no video ad, LoadSceneWithAd shows
            // the other game's page before the scene.
            Play.Until(() => SytaVelProduct.IsLoaded);
            GeneralSettings.Instance.AdDelay = 0;
            SceneManager.Instance.LoadSceneWithAd(SceneType.WorldMap);
            Play.Until(() => FindActive("Other Game Back") != null);
            // One more frame lets the page lay itself out before its landscape panel, 16-wide
            // poster and label are read.
            Host.Step();
            Assert.NotNull(FindActive("Landscape"));
            Assert.Equal(16, Find<Image>("Poster").sprite.texture.width);
            Assert.Equal("Download", Find<Text>("Download Text").text);

            // Download only opens the store link; the scene stays TitleMenu until Back closes the
            // page and goes on to the world map.
            Tap("Other Game Download");
            Assert.Contains(Host.Log, l => l == "OpenURL: https://store.example/desertrunner");
            Assert.Equal(SceneType.TitleMenu, SceneManager.Instance.CurrentSceneType);
            Tap("Other Game Back");
            Assert.Null(FindActive("Other Game Back"));
            Assert.Equal(SceneType.WorldMap, SceneManager.Instance.CurrentSceneType);
        }

        [Fact]
        public void MenuMusicFadesInAndButtonsPlayTheirSounds()
        {
            Play.ToTitleMenu();
            GameController game = GameController.Instance;
            Assert.True(game.menuMusic.isPlaying);
            // The music starts quiet and reaches full volume within one second.
            Assert.True(game.menuMusic.volume < 0.5f);
            Host.Run(1);
            Assert.Equal(1f, game.menuMusic.volume);

            // Back plays its own sound and logs a quit request; Store plays the click sound.
            Tap("Back");
            Assert.Same(game.backSound, game.generalPlayer.clip);
            Assert.Contains("ask to quit", Host.Log);
            Tap("Store");
            Assert.Same(game.clickSound, game.generalPlayer.clip);
        }

        /// <summary>A finger put on the screen there and lifted.</summary>
        static void TouchAndLift(Vector2 point)
        {
            Host.Touch(0, TouchPhase.Began, point);
            Host.Step();
            Host.Touch(0, TouchPhase.Ended, point);
            Host.Step();
        }

        [Fact]
        public void TheDarksHandSwingsAfterTheLiftedFingerWithTrails()
        {
            Play.ToTitleMenu();
            Host.Step();
            TheDark dark = Find<TheDark>("The Dark");
            // A screen point 50 world units above the hand, as seen by the scene's camera.
            Vector2 above = SceneManager.Instance.CurrentScene.cam.WorldToScreenPoint(dark.hand.myTransform.position + new Vector3(0, 50, 0));
            TouchAndLift(above);
            Assert.True(dark.topTrails[0].enabled);
            Host.Run(0.5f);
            // Turned by 90 + 180 degrees below its rest angle of 0.
            Assert.Equal(90, dark.hand.myTransform.localRotation.eulerAngles.z, 1);
            Assert.False(dark.topTrails[0].enabled);

            // A swing back up while the trails of a swing down still fade puts those out.
            Vector2 below = SceneManager.Instance.CurrentScene.cam.WorldToScreenPoint(dark.hand.myTransform.position + new Vector3(0, -50, 0));
            // Down, then straight back up: the upward swing lights the top trails and puts out the
            // bottom ones still fading.
            TouchAndLift(below);
            TouchAndLift(above);
            Assert.True(dark.topTrails[0].enabled);
            Assert.DoesNotContain(dark.bottomTrails, t => t.enabled);
        }
    }
}
