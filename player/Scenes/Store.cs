// The Store scene: the store's frame seen through its camera (six tabs, the heroes to choose from,
// the close button, the loading sign), and the scroll area, away from the frame, seen through the
// second camera, whose view the store narrows to the frame's width. Each tab's page is an additive
// scene (StoreTabs) whose content the store puts into the scroll area. Also the parts those pages
// share: slots, price tags, value bars and labels.
using SytaVel;
using UnityEngine;

namespace Player.Scenes
{
    public static class Store
    {
        /// <summary>The tabs' scenes, in the order of StoreSections.</summary>
        public static readonly string[] TabScenes = { "StoreCoins", "StoreUpgrades", "StoreOutfits", "StoreGuns", "StoreRides", "StoreIndians" };
        public static readonly string[] TabNames = { "Coins Tab", "Upgrades Tab", "Outfits Tab", "Guns Tab", "Rides Tab", "Indians Tab" };
        static readonly Strings[] TabTitles = { Strings.coins, Strings.upgrade, Strings.OUTFITS, Strings.GUNS, Strings.RIDES, Strings.INDIANS };

        public static void Register()
        {
            Host.RegisterScene("Store", BuildScene);
        }

        static void BuildScene()
        {
            GameObject root = Build.Object("Store Controller", null, 0, -4000);
            StoreController store = root.AddComponent<StoreController>();
            TouchAgent agent = Build.Camera("Store Camera", root.transform, 0, 0, 115);
            store.cam = agent.cam;
            store.touchAgent = agent;

            Scrollable scroll = Build.Object<Scrollable>("Scroll Area", root.transform, 0, -1000);
            scroll.contentTransform = Build.Object("Scroll Content", scroll.transform).transform;
            TouchAgent second = Build.Camera("Store Second Camera", scroll.transform, 0, 0, 115);
            scroll.touchAgent = second;
            store.scrollableArea = scroll;
            store.secondCamera = second.cam;
            store.secondTouchAgent = second;

            Transform frame = Build.Object("Store Frame", root.transform, 40, 0).transform;
            store.myTransform = frame;
            store.bottomLeft = Build.Object("Bottom Left", frame, -120, -100).transform;
            store.topRight = Build.Object("Top Right", frame, 120, 100).transform;
            store.sceneNames = TabScenes;
            store.tabsButtons = new ColorButton[TabNames.Length];
            for (int i = 0; i < TabNames.Length; i++)
            {
                store.tabsButtons[i] = Build.ColorButton(TabNames[i], frame, -100 + i * 40, 95, 38, 20);
                Label(TabNames[i] + " Title", store.tabsButtons[i].transform, 0, 0, TabTitles[i]);
            }
            store.loadingGameObject = Label("Store Loading", frame, 0, 0, Strings.Loading).gameObject;

            store.closeButton = Build.ColorButton("Close", root.transform, 180, 95, 20, 20);
            store.closeButton.soundState = ColorButton.ButtonSoundState.Back;
            store.characterSelection = Characters(root.transform);
            store.charactersButtons = store.characterSelection.gameObject;
        }

        /// <summary>The four heroes in a column; heroes 2 to 4 have a face animator for when they are locked.</summary>
        static CharacterSelection Characters(Transform root)
        {
            GameObject go = Build.Object("Characters", root, -150, 0);
            CharacterSelection selection = go.AddComponent<CharacterSelection>();
            selection.myGameObject = go;
            selection.characrerButtons = new ColorButton[4];
            selection.buttonsTransform = new Transform[4];
            selection.sprites = new SpriteRenderer[4];
            selection.faces = new SpriteRenderer[4];
            selection.faceAnimators = new Animator[3];
            for (int i = 0; i < 4; i++)
            {
                ColorButton button = Build.ColorButton("Hero " + (i + 1), go.transform, 0, 60 - i * 40, 36, 36);
                selection.characrerButtons[i] = button;
                selection.buttonsTransform[i] = button.transform;
                selection.sprites[i] = Build.Sprite(Build.Object("Back", button.transform, 0, 0, 1), "hero back");
                GameObject face = Build.Object("Face", button.transform, 0, 0, -1);
                selection.faces[i] = Build.Sprite(face, "hero face " + (i + 1));
                if (i > 0)
                    selection.faceAnimators[i - 1] = face.AddComponent<Animator>();
            }
            selection.normalColor = Color.white;
            selection.selectedColor = new Color(1f, 0.85f, 0.4f, 1f);
            return selection;
        }

        /// <summary>A text showing the string of that tag in the current language.</summary>
        internal static TextLocalizer Label(string name, Transform parent, float x, float y, Strings tag = Strings.UNTAGGED)
        {
            TextLocalizer label = Build.TextMesh(name, parent, x, y).gameObject.AddComponent<TextLocalizer>();
            label.options = new FontOptions[0];
            label.Tag = tag;
            return label;
        }

        /// <summary>
        /// A slot of a store page on go, go itself being its button (touched through the store's
        /// second camera): its title, price tag, Select label and chosen sign.
        /// </summary>
        internal static T Slot<T>(GameObject go) where T : OutfitSlot
        {
            ColorButton button = go.AddComponent<ColorButton>();
            button.myCollider = Build.Box(go, 90, 100);
            button.myMesh = Build.Sprite(go, "slot");
            button.myGameObject = go;
            button.normalColor = Color.white;
            button.selectedColor = new Color(0.89f, 0.89f, 0.89f, 1);
            button.useSecondTouchAgent = true;

            T slot = go.AddComponent<T>();
            slot.myTransform = go.transform;
            slot.button = button;
            slot.titleText = Label("Title", go.transform, 0, 42);
            slot.priceTag = PriceTag(go.transform, 0, -42);
            slot.selectLabel = Label("Select", go.transform, 0, -42, Strings.Select).gameObject;
            slot.selectLabel.SetActive(false);
            slot.selectedSign = Build.Object("Chosen", go.transform, 35, 42);
            Build.Sprite(slot.selectedSign, "tick");
            slot.selectedSign.SetActive(false);
            return slot;
        }

        internal static PriceTag PriceTag(Transform parent, float x, float y)
        {
            PriceTag tag = Build.Object<PriceTag>("Price", parent, x, y);
            tag.priceText = Build.TextMesh("Price Text", tag.transform, 8, 0);
            tag.coinIcon = Build.Object("Coin Icon", tag.transform, -20, 0);
            Build.Sprite(tag.coinIcon, "coin");
            return tag;
        }

        /// <summary>A stat's bar, titled: empty, yellow (next value) and green (this value) parts.</summary>
        internal static ValueBar Bar(string name, Transform parent, float x, float y, Strings title)
        {
            GameObject go = Build.Object(name + " Bar", parent, x, y);
            Label(name + " Title", go.transform, -40, 0, title);
            ValueBar bar = go.AddComponent<ValueBar>();
            bar.emptyBar = Build.Sprite(Build.Object("Empty", go.transform, 0, 0, 0.2f), "bar empty").transform;
            SpriteRenderer yellow = Build.Sprite(Build.Object("Yellow", go.transform, 0, 0, 0.1f), "bar yellow");
            bar.yellowBar = yellow.transform;
            bar.greenBar = Build.Sprite(Build.Object("Green", go.transform), "bar green").transform;
            bar.greenScaleTo = go.AddComponent<ScaleTo>();
            bar.greenScaleTo.TargetMesh = bar.greenBar;
            bar.yellowFadeTo = go.AddComponent<FadeTo>();
            bar.yellowFadeTo.TargetMesh = yellow;
            return bar;
        }
    }
}
