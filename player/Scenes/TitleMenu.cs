// The TitleMenu scene: its TitleMenuController (the Scene that clears its own fade) with the camera
// and the touch agent that read touches, the top bar (MenuUI with the Back and Store ColorButtons),
// TheDark whose hand turns after the finger, and the canvas: Play, Settings, Language and Free Coins
// buttons, the settings window with its credits, and the free coins menu with its rows (the first
// in the scene, the rest from the row prefab).
using SytaVel;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player.Scenes
{
    /// <summary>
    /// Builds the title menu scene from code. Register hands BuildScene to Host under the name
    /// "TitleMenu".
    /// </summary>
    public static class TitleMenu
    {
        public static void Register()
        {
            Host.RegisterScene("TitleMenu", BuildScene);
        }

        /// <summary>
        /// The controller, the top bar and TheDark all take the single TouchAgent made by
        /// Build.Camera, so they read the same touches. The canvas buttons come after, and each
        /// button's handler must exist before it is wired.
        /// </summary>
        static void BuildScene()
        {
            GameObject root = Build.Object("Title Menu");
            TouchAgent agent = Build.Camera("Main Camera", root.transform, 0, 0, 100);
            // Kept as a Scene, because only the base fields cam and touchAgent are set here.
            Scene scene = root.AddComponent<TitleMenuController>();
            scene.cam = agent.cam;
            scene.touchAgent = agent;

            MenuBar(root.transform, agent);
            Dark(root.transform, agent);

            Transform canvas = Build.Ui("Title Canvas", root.transform).transform;
            // "WorldsMap" is the name WorldsMap.Register uses.
            Build.Button("Play", canvas, () => SceneManager.Instance.LoadScene("WorldsMap"));
            Build.Button("Language", canvas, () => GameController.Instance.ToggleLang());
            // The window is built first because the Settings button's handler is its Activate
            // method, which needs the instance.
            SettingsWindow settings = Settings(canvas);
            Build.Button("Settings", canvas, settings.Activate);
            FreeCoinsMenu freeCoins = FreeCoins(canvas);
            // The lambda captures freeCoins and opens it with a null argument. The label goes
            // under the button's transform, so it moves with the button.
            Label("Free Coins Label", Build.Button("Free Coins", canvas, () => freeCoins.Activate(null)).transform, Strings.Free_Coins);
        }

        /// <summary>The bar at the top of the camera: Back on its left end, Store on its right.</summary>
        static void MenuBar(Transform root, TouchAgent agent)
        {
            GameObject bar = Build.Object("Menu Bar", root);
            MenuUI menu = bar.AddComponent<MenuUI>();
            menu.myTransform = bar.transform;
            // Back and Store sit 120 units either side of the bar's centre, each 24 by 24 at its
            // anchor.
            menu.leftTransform = Build.Object("Left", bar.transform, -120, 0).transform;
            menu.rightTransform = Build.Object("Right", bar.transform, 120, 0).transform;
            menu.backButton = Build.ColorButton("Back", menu.leftTransform, 0, 0, 24, 24, agent);
            // Only Back gets the Back sound state; Store keeps its default.
            menu.backButton.soundState = ColorButton.ButtonSoundState.Back;
            menu.storeButton = Build.ColorButton("Store", menu.rightTransform, 0, 0, 24, 24, agent);
        }

        /// <summary>TheDark: body, head and hand, and the trails lit around the arm when the hand swings.</summary>
        static void Dark(Transform root, TouchAgent agent)
        {
            // TheDark stands at -100, -40 from the scene root, and its head and hand are children
            // of its body.
            GameObject go = Build.Object("The Dark", root, -100, -40);
            Build.Sprite(go, "the dark");
            BodyPart head = Part("Head", go.transform, 0, 30);
            BodyPart hand = Part("Hand", go.transform, 20, 0);
            TheDark dark = go.AddComponent<TheDark>();
            dark.touchAgent = agent;
            dark.head = head;
            dark.hand = hand;
            // A side of 1 stacks one trail set upward and -1 stacks the other downward. The out
            // parameter fills the TheDark arrays directly.
            dark.armPointTop = Trails("Arm Top", go.transform, 1, out dark.topTrails);
            dark.armPointBottom = Trails("Arm Bottom", go.transform, -1, out dark.bottomTrails);
            dark.duration = 0.05f;
            dark.trailDegrees = 15;
        }

        /// <summary>
        /// The sprite takes the part's own name, so Head and Hand load art of the same names. Each
        /// part gets its own RotateTo.
        /// </summary>
        static BodyPart Part(string name, Transform parent, float x, float y)
        {
            GameObject go = Build.Object(name, parent, x, y);
            Build.Sprite(go, name);
            BodyPart part = go.AddComponent<BodyPart>();
            part.myTransform = go.transform;
            part.rotateTo = go.AddComponent<RotateTo>();
            return part;
        }

        static Transform Trails(string name, Transform parent, float side, out SpriteRenderer[] trails)
        {
            // Both arm points sit at 20, 0 on the body, the same spot as the hand.
            Transform point = Build.Object(name, parent, 20, 0).transform;
            trails = new SpriteRenderer[4];
            // Trails stand at x 30 and y = side * 8 * i. For side -1 that gives y 0, -8, -16 and
            // -24, named Trail 1 to Trail 4.
            for (int i = 0; i < trails.Length; i++)
                trails[i] = Build.Sprite(Build.Object(name + " Trail " + (i + 1), point, 30, side * 8 * i), "trail");
            return point;
        }

        static SettingsWindow Settings(Transform canvas)
        {
            GameObject go = Build.Ui("Settings Window", canvas);
            SettingsWindow window = go.AddComponent<SettingsWindow>();
            window.myGameObject = go;
            // The labels, sliders and Credits button go into the content object; Credits and Close
            // are built on the window root.
            window.contentGameObject = Build.Ui("Settings Content", go.transform);
            Transform content = window.contentGameObject.transform;
            Label("Music Label", content, Strings.Music);
            window.musicSlider = Slider("Music Slider", content, window.musicSlider_OnValueChanged);
            Label("SFX Label", content, Strings.SFX);
            window.sfxSlider = Slider("SFX Slider", content, window.sfxSlider_OnValueChanged);
            // The test clip's AudioSource sits on the SFX slider's own object.
            window.sfxTest = Build.Audio(window.sfxSlider.gameObject, Build.Clip("sfx test"));
            Label("Credits Label", Build.Button("Credits", content, window.CreditsButton_Click).transform, Strings.Credits);
            window.versionText = Label("Version Text", content, Strings.Ver_1100);
            window.credits = Credits(go.transform);
            Build.Button("Settings Close", go.transform, window.CloseButton_Click);
            // The window starts hidden until the Settings button activates it.
            go.SetActive(false);
            return window;
        }

        static Slider Slider(string name, Transform parent, UnityAction changed)
        {
            Slider slider = Build.Ui(name, parent).AddComponent<Slider>();
            ((RectTransform)slider.transform).sizeDelta = new Vector2(200, 20);
            // The slider's float is dropped, because the handlers are parameterless UnityActions.
            slider.onValueChanged.AddListener(value => changed());
            return slider;
        }

        /// <summary>The credits roll up from startY and start over past endY.</summary>
        static CreditsWindow Credits(Transform parent)
        {
            GameObject go = Build.Ui("Credits Window", parent);
            CreditsWindow credits = go.AddComponent<CreditsWindow>();
            credits.myGameObject = go;
            // ScrollRect scrolls this content vertically only, and the Mask on the window clips it
            // to the window's rect.
            credits.contentTransform = (RectTransform)Build.Ui("Credits Content", go.transform).transform;
            credits.scroll = go.AddComponent<ScrollRect>();
            credits.scroll.content = credits.contentTransform;
            credits.scroll.horizontal = false;
            go.AddComponent<Mask>();
            Label("Credits Title", credits.contentTransform, Strings.Credits);
            Label("SytaVel", credits.contentTransform, Strings.SytaVel);
            // startY -200, endY 400 and speed 60 are the settings CreditsWindow works from.
            credits.startY = -200;
            credits.endY = 400;
            credits.speed = 60;
            go.SetActive(false);
            return credits;
        }

        static FreeCoinsMenu FreeCoins(Transform canvas)
        {
            GameObject go = Build.Ui("Free Coins Menu", canvas);
            FreeCoinsMenu menu = go.AddComponent<FreeCoinsMenu>();
            menu.myGameObject = go;
            Label("Free Coins Title", go.transform, Strings.Free_Coins);
            Build.Button("Free Coins Close", go.transform, menu.Deactivate);
            menu.contentTransform = (RectTransform)Build.Ui("Free Coins Content", go.transform).transform;
            // The content is 600 wide with zero added height.
            menu.contentTransform.sizeDelta = new Vector2(600, 0);
            // The first row is built in the scene under the content, 40 units below its top. Later
            // rows come from the prefab.
            menu.sample = Slot(Build.Ui("Free Coin Slot", menu.contentTransform));
            menu.sample.myTransform.anchoredPosition = new Vector2(0, -40);
            GameObject prefab = Host.Prefab("Free Coin Slot");
            // Slot casts the transform to RectTransform, so the prefab needs one before Slot runs.
            prefab.AddComponent<RectTransform>();
            menu.freeCoinSlotPrefab = Slot(prefab).gameObject;
            menu.space = 10;
            // Three offers: Telegram and Instagram pay 100 coins each, and the video ad pays 50.
            menu.items = new[]
            {
                Item(FreeCoinItemType.JoinTelegram, Strings.JoinTelegram, 100),
                Item(FreeCoinItemType.FollowInstagram, Strings.FollowInstagram, 100),
                Item(FreeCoinItemType.VideoAd, Strings.WatchVideoAd, 50),
            };
            // Hidden until the Free Coins button opens it.
            go.SetActive(false);
            return menu;
        }

        /// <summary>One free coin row, stretched across the top of its parent; the row is the button.</summary>
        static FreeCoinSlot Slot(GameObject go)
        {
            // Anchors (0,1) to (1,1) pin the row to its parent's top edge. sizeDelta (0,60) makes
            // it exactly the parent's width and 60 high.
            RectTransform rect = (RectTransform)go.transform;
            rect.anchorMin = new Vector2(0, 1);
            rect.anchorMax = Vector2.one;
            rect.sizeDelta = new Vector2(0, 60);
            Image icon = Build.Ui("Icon", rect).AddComponent<Image>();
            Image tick = Build.Ui("Tick", rect).AddComponent<Image>();
            tick.sprite = Build.Blank("tick");
            // Both lines start UNTAGGED; FreeCoinSlot sets them later.
            TextLocalizer line1 = Label("Line 1", rect, Strings.UNTAGGED);
            TextLocalizer line2 = Label("Line 2", rect, Strings.UNTAGGED);
            FreeCoinSlot slot = go.AddComponent<FreeCoinSlot>();
            slot.myGameObject = go;
            slot.myTransform = rect;
            // The row's own background image, separate from the icon and tick images on its
            // children.
            slot.backImage = go.AddComponent<Image>();
            slot.icon = icon;
            slot.tikSprite = tick;
            slot.line1 = line1;
            slot.line2 = line2;
            slot.enabledColor = Color.white;
            // A disabled row is tinted mid grey at full opacity.
            slot.disabledColor = new Color(0.5f, 0.5f, 0.5f, 1);
            go.AddComponent<Button>().onClick.AddListener(slot.Click);
            return slot;
        }

        /// <summary>
        /// Sprite names come from the enum name. JoinTelegram, for example, uses "JoinTelegram
        /// icon" and "JoinTelegram done". Every offer starts available.
        /// </summary>
        static FreeCoinItem Item(FreeCoinItemType type, Strings line1, int reward)
        {
            return new FreeCoinItem { type = type, Line1Tag = line1, rewardCoins = reward, isAvailable = true, icon = Build.Blank(type + " icon"), deactiveIcon = Build.Blank(type + " done") };
        }

        /// <summary>A uGUI text filled from the string table by its TextLocalizer.</summary>
        static TextLocalizer Label(string name, Transform parent, Strings tag)
        {
            TextLocalizer label = Build.Text(name, parent).gameObject.AddComponent<TextLocalizer>();
            // The empty options array gives the label no font options.
            label.options = new FontOptions[0];
            label.Tag = tag;
            return label;
        }
    }
}
