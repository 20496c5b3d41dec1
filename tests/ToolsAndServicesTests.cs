/*
 * Tests of the tools and services around the game: the level editor start on a desktop platform,
 * the TestScene's bounds and controls, the clipboard, the Android bridge and billing, SimpleJSON
 * arrays, banners and ads, push set-up and a hero's shot flash. Most start through Play, then read
 * the state the Phone classes record or the lines in Host.Log.
 */
using System.IO;
using System.Linq;
using Player;
using SimpleJSON;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ToolsAndServicesTests
    {
        [Fact]
        public void LevelEditorBuildLoadsSixFilesShowsTheLevelAndStartsIt()
        {
            // On WindowsPlayer the Loader goes into gameplay with a level built from editor files;
            // waiting for enemies makes sure the level is running.
            Play.Start(platform: RuntimePlatform.WindowsPlayer);
            Play.Until(() => Play.IsCurrent(SceneType.Gameplay) && EnemyController.Instance.activeEnemies.Count > 0);

            Assert.Equal("100%", GameController.Instance.loadingPercentText.text);
            Assert.Equal("Map1_002", GameController.Instance.levelfilenameText.text);
            Assert.Equal("Map1_002", GameController.Instance.CurrentLevelFileName);
            Assert.Equal(1, ItemsInfo.Instance.horseLevelFromLevelEditor);
            Assert.Equal(new[] { 2, 0, 0, 1, 0 }, ItemsInfo.Instance.heroesLevelfromEditor);
            Assert.Equal(new[] { 1, 0, 0, 0, 0 }, ItemsInfo.Instance.gunsLevelfromEditor);
        }

        [Fact]
        public void TestSceneShowsTheHitTimeAndFrameRateAndStartsTheGame()
        {
            Play.Start(scene: "TestScene");
            Host.Step();
            Host.Step();
            Assert.Equal("30.0", Commands.FindActive("FPS Text").GetComponent<TextMesh>().text);

            Commands.Tap("Hit Button");
            // The hit text carries Time.time of the frame in which the tap was handled.
            Assert.Equal("Hit at " + Time.time, Commands.FindActive("Hit Text").GetComponent<TextMesh>().text);

            Commands.Tap("Start Game");
            Play.Until(() => Play.IsCurrent(SceneType.TitleMenu));
        }

        [Fact]
        public void LeavingEveryLevelBoundResetsTheLevel()
        {
            Play.Start(scene: "TestScene");
            Host.Step();
            Car car = Commands.FindActive("Car").GetComponent<Car>();
            // The car starts inside two bound volumes, and the counter tracks how many hold it.
            Assert.Equal(2, car.insideBoundsCount);

            // Out of the first volume only: still inside the second.
            car.transform.localPosition = new Vector3(120, -70, 0);
            Host.Step();
            Assert.Equal(1, car.insideBoundsCount);
            Assert.Same(car, Commands.FindActive("Car").GetComponent<Car>());

            // Outside both volumes the level reloads within two frames, giving a new Car back
            // inside both.
            car.transform.localPosition = new Vector3(300, -70, 0);
            Host.Step();
            Host.Step();
            Car reloaded = Commands.FindActive("Car").GetComponent<Car>();
            Assert.NotSame(car, reloaded);
            Assert.Equal(2, reloaded.insideBoundsCount);
        }

        [Fact]
        public void ClipboardKeepsTheTextSet()
        {
            Play.Start();
            UniClipboard.SetText("copied");
            Assert.Equal("copied", Phone.Clipboard.getText());
            Assert.Equal("copied", UniClipboard.GetText());
        }

        [Fact]
        public void AndroidBridgeReachesThePhoneAndPurchaseAnswersReachInAppPurchases()
        {
            Play.ToTitleMenu();
            AndroidBridge bridge = AndroidBridge.Instance;
            bridge.ShowToast("hello");
            bridge.Rate("market://rate");
            bridge.SendEmail("a@example.com", "subject", "text");
            bridge.SetAlarm(7, "title", "body", 60);
            // Alarm 8 is set then cancelled, so only alarm 7 remains.
            bridge.SetAlarm(8, "other", "body", 90);
            bridge.CancelAlarm(8);
            bridge.StartTimerService();
            Assert.Contains("AndroidNative.ShowToast(\"hello\")", Host.Log);
            Assert.Contains("AndroidNative.Rate(\"market://rate\")", Host.Log);
            Assert.Contains("AndroidNative.SendEmail(\"a@example.com\", \"subject\", \"text\")", Host.Log);
            Assert.Equal(new[] { 7 }, Phone.AndroidNative.Alarms.Keys.ToArray());
            Assert.True(Phone.AndroidNative.TimerRunning);

            string answer = null;
            // Only the next purchase is primed as paid: it returns index, true and the token,
            // while the unprimed purchase after it fails with NotPaidReason.
            Phone.BuyActivity.AnswerNextPurchasePaid("coins0,token");
            InAppPurchases.Instance.Buy(0, (i, ok, desc) => answer = i + " " + ok + " " + desc);
            Play.Until(() => answer != null);
            Assert.Equal("0 True token", answer);

            answer = null;
            InAppPurchases.Instance.Buy(1, (i, ok, desc) => answer = i + " " + ok + " " + desc);
            Play.Until(() => answer != null);
            Assert.Equal("1 False " + Phone.BuyActivity.NotPaidReason, answer);
        }

        [Fact]
        public void JsonArrayAddsIndexesRemovesAndWrites()
        {
            JSONArray array = new JSONArray();
            JSONArray inner = new JSONArray();
            JSONNode plain = new JSONNode();
            // The key given to Add is dropped. Setting index 5 on a one-element array appends, so
            // plain lands at index 1 and Count is 2.
            array.Add("key ignored", inner);
            array[5] = plain;
            Assert.Equal(2, array.Count);
            Assert.Same(plain, array[1]);
            // Reading past the end returns a JSONLazyCreator and does not grow the array, so
            // Remove(2) later returns null.
            Assert.IsType<JSONLazyCreator>(array[2]);
            Assert.Equal("[ \n  [ \n    ], \n  null\n  ]", array.ToJSON(0));

            MemoryStream stream = new MemoryStream();
            array.Serialize(new BinaryWriter(stream));
            Assert.Equal(new byte[] { 1, 2, 0, 0, 0, 1, 0, 0, 0, 0 }, stream.ToArray());

            // Remove takes an index or a node and returns the removed node, or null when the index
            // is out of range.
            Assert.Null(array.Remove(2));
            Assert.Same(inner, array.Remove(0));
            Assert.Same(plain, array.Remove(plain));
            Assert.Equal(0, array.Count);
        }

        [Fact]
        public void WithNoAdsTheBannersFollowTheScenesAndScenesLoadWithoutAds()
        {
            // Offline: not even the other-games catalog (the house ad) can be read.
            Play.Start();
            // The catalog address points at a missing file before the title menu loads, so no
            // house ad can be read.
            Commands.FindActive("Game").GetComponent<SytaVel.SytaVelProduct>().fileUrl = "file://Web/none.txt";
            Play.Until(() => Play.IsCurrent(SceneType.TitleMenu));
            Assert.True(Phone.AdadUnityPlugin.BannerCreated);
            Assert.True(Phone.AdadUnityPlugin.BannerEnabled);

            // No native banner: asked again after two minutes; by then a video ad would be due.
            Host.Run(125);
            Assert.Equal(2, Host.Log.Count(l => l.Contains("native banner requested")));
            // With no ad to show, the scene loads anyway, so TitleMenu is logged as loaded twice.
            SceneManager.Instance.LoadSceneWithAd(SceneType.TitleMenu);
            Play.Until(() => Host.Log.Count(l => l == "Loaded scene: TitleMenu") == 2);
            Assert.Contains("sytavel ad not loaded yet", Host.Log);

            SceneManager.Instance.LoadScene(SceneType.Gameplay);
            Assert.False(Phone.AdadUnityPlugin.BannerEnabled);
        }

        [Fact]
        public void OneSignalHelperStartsThePushInitChain()
        {
            Play.Start();
            Host.Step();
            Host.Step();
            Assert.Equal("YOUR_ONESIGNAL_APP_ID", OneSignal.InitializedAppId);
            Assert.True(OneSignal.HasNotificationOpenedHandler);
            Assert.Equal(OneSignal.OSInFocusDisplayOption.Notification, OneSignal.inFocusDisplayType);
        }

        [Fact]
        public void AHeroShotFlashesTheBangAnimationLeftBehindTheGun()
        {
            Play.ToTitleMenu();
            // Level 1 is loaded directly; the test then waits for the hero's first shot.
            GameController.Instance.SetLevelIndex(1);
            SceneManager.Instance.LoadScene(SceneType.Gameplay);
            Play.Until(() => Play.IsCurrent(SceneType.Gameplay));
            BangAnimation bang = HeroController.Instance.hero[0].bangAnimation;
            Assert.False(bang.IsActive);

            Play.Until(() => bang.IsActive);
            // The flash is detached from the gun and set at z 0 with the shot parameter at 1, and
            // it goes out within a second.
            Assert.Null(bang.transform.parent);
            Assert.Equal(0, bang.transform.position.z);
            Assert.Equal(1, bang.animator.GetInteger("shot"));
            Play.Until(() => !bang.IsActive, 1);
        }

        [Fact]
        public void TestSceneControlsFixTheCameraAnchorTheTextAndSlideTheHandle()
        {
            Play.Start(scene: "TestScene");
            Host.Step();
            Camera cam = Commands.FindActive("Test Camera").GetComponent<Camera>();
            // Half the camera's width stays at 160 units, so the orthographic size is 160 divided
            // by the aspect.
            Assert.Equal(160 / cam.aspect, cam.orthographicSize, 3);
            // The FPS text follows the aspect: at 1.5 its x is 110 + 135 − 120 = 125.
            Assert.Equal(110 + 90 * cam.aspect - 120, Commands.FindActive("FPS Text").transform.localPosition.x, 3);

            float raised = -1;
            Commands.FindActive("Slider").GetComponent<SpriteSlider>().OnValueChanged += v => raised = v;
            // Dragging the handle 200 sets the value to 0.5 and raises OnValueChanged with it.
            Commands.Drag("Slider Handle", 200, 0);
            Assert.Equal(0.5f, raised, 3);
            Assert.Equal(0.5f, Commands.FindActive("Slider").GetComponent<SpriteSlider>().Value, 3);
        }
    }
}
