// The Loader scene, the first the phone opens: one object kept across scenes that holds the game's
// controllers and settings, the shared screen (black screen, message box, coins board) seen through
// its own camera, and the banner ad's canvas.
using SytaVel;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace Player.Scenes
{
    /// <summary>
    /// Registers a builder under the scene name "Loader" and, when the host loads that scene,
    /// assembles the shared Game object entirely in code. BuildScene creates a camera whose touch
    /// agent is reused later, then adds components in order and fills their fields: the game
    /// controller with its worlds of level records, audio, scene videos, settings, price tables and
    /// store items, followed by the shared overlay pieces. Small factories (World, Level, Video,
    /// Item) produce the data records. BlackScreen and MessageBox return the overlay components
    /// stored on Common. The banner canvas is built last and with no parent.
    /// </summary>
    public static class Loader
    {
        public static void Register()
        {
            // This only maps the name to BuildScene; nothing is created until the host loads a
            // scene called "Loader".
            Host.RegisterScene("Loader", BuildScene);
        }

        static void BuildScene()
        {
            GameObject game = Build.Object("Game");
            Transform root = game.transform;
            // The returned touch agent is kept because the coins board's plus button, built near
            // the end, needs it to receive touches through this camera.
            TouchAgent commonAgent = Build.Camera("Common Camera", root, 0, 5000, 100);

            GameController controller = game.AddComponent<GameController>();
            // Uses the same 0, 5000 coordinates given to the common camera and, later, to the
            // black screen.
            controller.loadingPercentText = Build.TextMesh("Loading Percent", root, 0, 5000, "0%");
            GameObject canvas = Build.Ui("Canvas", root);
            controller.tt = Build.Text("Debug Text", canvas.transform);
            controller.langText = Build.Text("Language Text", canvas.transform);
            controller.levelfilenameText = Build.Text("Level File Name", canvas.transform);
            controller.levelEditorLevel = new LevelInfo();
            controller.simulationMode = SimulationMode.Mobile;
            // The last argument matches each world's array position. World 3 is given a count of
            // zero, so its levels array is empty.
            controller.worlds = new[]
            {
                World(root, "World 1", Strings.World_1_Title, 15, "Map1_", 0),
                World(root, "World 2", Strings.World_2_Title, 10, "Map2_", 1),
                World(root, "World 3", Strings.World_3_Title, 0, "Map3_", 2),
            };
            // These overrides index into arrays World just built. World 1 has 15 levels (indexes 0
            // to 14), so index 10 is valid. World 2 has 10, so levels[9] is its last. Changing a
            // count above can make these lines throw.
            LevelInfo[] world1 = controller.worlds[0].levels;
            world1[0].type = GameplayType.Tutorial;
            world1[2].type = GameplayType.TNTTurotial;
            world1[10].type = GameplayType.TurboTutorial;
            controller.worlds[1].levels[9].type = GameplayType.Random;
            // Replaces the empty boss array World assigned. Level turns levelIndex 14 into the
            // title "15".
            controller.worlds[0].bossLevels = new[] { Level("Map1_Boss1", 0, 14, GameplayType.Designed) };
            controller.menuMusic = Build.Audio(Build.Object("Menu Music", root), Build.Clip("menu music", 60));
            controller.menuMusic.loop = true;
            controller.generalPlayer = Build.Audio(Build.Object("General Player", root));
            controller.clickSound = Build.Clip("click");
            controller.backSound = Build.Clip("back");
            controller.masterMixer = new AudioMixer { name = "Master" };
            controller.sfxMixer = new AudioMixer { name = "SFX" };
            controller.minVolume = -80;
            controller.maxVolume = 0;

            // The default store section is Coins, which is the section of the five consumable coin
            // items added below.
            SceneManager scenes = game.AddComponent<SceneManager>();
            scenes.storeDefaultSection = StoreSections.Coins;
            // Every entry is in world 0, at every third level: 0, 3, 6, 9, 12. Only the intro at
            // level 0 is marked to show just the first time.
            scenes.videos = new[]
            {
                Video(0, 0, Videos.Intro, true),
                Video(0, 3, Videos.WilfordIntro, false),
                Video(0, 6, Videos.DorothyIntro, false),
                Video(0, 9, Videos.TucoIntro, false),
                Video(0, 12, Videos.IndiansIntro, false),
            };

            // GrabFileContents runs at once on the new component, before ItemsInfo and the other
            // settings components below are added.
            game.AddComponent<SettingsImporter>().GrabFileContents();
            game.AddComponent<ItemsInfo>();
            game.AddComponent<CoinsSettings>();
            game.AddComponent<Informations>();

            GeneralSettings general = game.AddComponent<GeneralSettings>();
            general.AdDelay = 120;
            general.DoubleTapTime = 0.3f;
            general.enemyAttackAlertTime = 1;
            general.instagramUrl = "https://instagram.example/cartheroes";
            general.storeUrl = "https://store.example/cartheroes";
            general.telegramUrl = "https://telegram.example/cartheroes";
            general.visitOurGamesUrl = "https://games.example/";

            PricesSettings prices = game.AddComponent<PricesSettings>();
            // All three arrays have five entries. Index 2, for example, reads 7000 from IAPCoins
            // and "$3.99" from the English strings.
            prices.IAPCoins = new[] { 1000, 3000, 7000, 15000, 40000 };
            prices.IAPPriceStringsEN = new[] { "$0.99", "$1.99", "$3.99", "$6.99", "$14.99" };
            prices.IAPPriceStringsFA = new[] { "۵۰۰۰ تومان", "۱۰۰۰۰ تومان", "۲۰۰۰۰ تومان", "۳۵۰۰۰ تومان", "۷۵۰۰۰ تومان" };
            // Each of the four entries gets its own new five-tier array starting at 0. Editing one
            // hero's tiers therefore leaves the others unchanged.
            prices.upgradePrices = new PricesSettings.HeroPrices[4];
            for (int i = 0; i < prices.upgradePrices.Length; i++)
                prices.upgradePrices[i] = new PricesSettings.HeroPrices { prices = new[] { 0, 500, 1500, 3500, 7000 } };
            prices.outfitPrices = new PricesSettings.HeroPrices[4];
            prices.levelPrices = new PricesSettings.HeroPrices[4];
            // One loop fills both tables because both have four entries. If their lengths ever
            // differ, levelPrices is still indexed up to outfitPrices.Length.
            for (int i = 0; i < prices.outfitPrices.Length; i++)
            {
                prices.outfitPrices[i] = new PricesSettings.HeroPrices { prices = new[] { 0, 800, 1600, 3000, 6000 } };
                prices.levelPrices[i] = new PricesSettings.HeroPrices { prices = new[] { 0, 1000, 2500, 5000, 9000 } };
            }
            prices.ridePrices = new[] { 0, 1000, 2500, 5000, -1 };
            prices.indianPrices = new[] { -1, -1, -1 };

            InAppPurchases purchases = game.AddComponent<InAppPurchases>();
            // The five coin ids are consumable. The ride and three indian ids are not.
            purchases.items = new[]
            {
                Item("coins0", true), Item("coins1", true), Item("coins2", true), Item("coins3", true), Item("coins4", true),
                Item("ride4", false), Item("indian0", false), Item("indian1", false), Item("indian2", false),
            };

            // Unlike the helpers below, which are added to game itself, this component gets its
            // own child object under root.
            Build.Object("AndroidBridge", root).AddComponent<AndroidBridge>();
            game.AddComponent<TapsellHelper>().zoneID = "video-zone";
            game.AddComponent<AdadPlugin>();
            game.AddComponent<OneSignalHelper>();
            SytaVelProduct product = game.AddComponent<SytaVelProduct>();
            product.fileUrl = "file://Web/games.txt";
            product.bundleID = "com.example.cartheroes";
            product.prefab = OtherGames.Prefab();

            Common common = game.AddComponent<Common>();
            common.blackScreen = BlackScreen(root);
            common.messageBox = MessageBox(canvas.transform);
            // The lock screen exists from the start but is hidden until something activates it.
            common.lockScreen = Build.Ui("Lock Screen", canvas.transform);
            common.lockScreen.SetActive(false);

            CoinsBoard board = game.AddComponent<CoinsBoard>();
            board.myGameObject = Build.Object("Coins Board", root, -80, 5090);
            board.coinsText = Build.TextMesh("Coins Text", board.myGameObject.transform, 0, 0);
            // Passing commonAgent routes this button's touches through the common camera built at
            // the top.
            board.plusButton = Build.ColorButton("Coins Plus", board.myGameObject.transform, 30, 0, 16, 16, commonAgent);
            // The coin sound plays from the board's own object, not from the controller's general
            // player.
            board.coinSound = Build.Audio(board.myGameObject, Build.Clip("coin"));

            // The banner canvas is built only after everything on Game is set up.
            BannerCanvas();
        }

        static WorldLevels World(Transform root, string name, Strings title, int count, string prefix, int worldIndex)
        {
            // Each world is its own child object under root.
            WorldLevels world = Build.Object<WorldLevels>(name, root);
            world.worldTitleTag = title;
            world.levels = new LevelInfo[count];
            for (int i = 0; i < count; i++)
                world.levels[i] = Level(prefix + (i + 1).ToString("000"), worldIndex, i, GameplayType.Designed);
            // The boss array is set to empty rather than left null. BuildScene replaces it only
            // for world 1.
            world.bossLevels = new LevelInfo[0];
            return world;
        }

        static LevelInfo Level(string file, int worldIndex, int levelIndex, GameplayType type)
        {
            // The title is the one-based level number, so levelIndex 0 is shown as "1".
            return new LevelInfo { levelTitle = (levelIndex + 1).ToString(), levelFileName = file, worldIndex = worldIndex, levelIndex = levelIndex, type = type };
        }

        static VideoBeforeScene Video(int worldIndex, int levelIndex, Videos video, bool firstTimeOnly)
        {
            return new VideoBeforeScene { worldIndex = worldIndex, levelIndex = levelIndex, video = video, ShowJustForFirstTime = firstTimeOnly };
        }

        static StoreItems Item(string id, bool consumable)
        {
            return new StoreItems { id = id, isConsumable = consumable };
        }

        /// <summary>
        /// The black screen's animator: fading to black plays when it is shown or told "on" and
        /// calls _ItIsBlack at its end; "off" fades it away and calls _ItIsTransparent.
        /// </summary>
        static BlackScreen BlackScreen(Transform root)
        {
            // This uses the same 0, 5000 coordinates as the common camera and the loading text.
            GameObject go = Build.Object("Black Screen", root, 0, 5000, -5);
            Build.Sprite(go, "black");
            BlackScreen black = go.AddComponent<BlackScreen>();
            black.myGameObject = go;
            black.myAnimator = go.AddComponent<Animator>();
            RuntimeAnimatorController fade = new RuntimeAnimatorController { name = "Black Screen" };
            fade.AddState("on", 1, "on", "_ItIsBlack");
            fade.AddState("off", 1, "off", "_ItIsTransparent");
            black.myAnimator.runtimeAnimatorController = fade;
            return black;
        }

        static MessageBox MessageBox(Transform canvas)
        {
            GameObject go = Build.Ui("Message Box", canvas);
            MessageBox box = go.AddComponent<MessageBox>();
            box.myGameObject = go;
            box.text = Build.Text("Message Text", go.transform);
            box.questionLayout = Build.Ui("Question Layout", go.transform);
            // Both answer buttons call back into the box's own handlers.
            Build.Button("Yes", box.questionLayout.transform, box.YesButton_OnPressed);
            Build.Button("No", box.questionLayout.transform, box.NoButton_OnPressed);
            box.messageLayout = Build.Ui("Message Layout", go.transform);
            // The single OK button reuses the yes handler, so closing a plain message follows the
            // same path as answering yes.
            Build.Button("OK", box.messageLayout.transform, box.YesButton_OnPressed);
            // The box is hidden only after its children and buttons exist, so it starts invisible
            // but complete.
            go.SetActive(false);
            return box;
        }

        static void BannerCanvas()
        {
            // With a null parent, this canvas sits outside the Game hierarchy built above.
            GameObject parent = Build.Ui("Banner Canvas", null);
            TapsellBannerManager banner = parent.AddComponent<TapsellBannerManager>();
            banner.zoneID = "banner-zone";
            banner.stayTime = 5;
            banner.parentGameObject = parent;
            // Texts, images and buttons go under this content object, not directly under the
            // parent canvas.
            banner.contentGameObject = Build.Ui("Banner", parent.transform);
            banner.titleText = Build.Text("Banner Title", banner.contentGameObject.transform);
            banner.descText = Build.Text("Banner Description", banner.contentGameObject.transform);
            banner.callToActionText = Build.Text("Banner Call To Action", banner.contentGameObject.transform);
            banner.bannerImage = Build.Ui("Banner Image", banner.contentGameObject.transform).AddComponent<Image>();
            banner.bannerIcon = Build.Ui("Banner Icon", banner.contentGameObject.transform).AddComponent<Image>();
            // The close button and the banner-click button are wired to separate manager handlers.
            Build.Button("Banner Close", banner.contentGameObject.transform, banner.CloseButton_Click);
            Build.Button("Banner Click", banner.contentGameObject.transform, banner.Banner_Clicked);
        }
    }
}
