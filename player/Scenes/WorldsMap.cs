// The WorldsMap scene: the carousel of world cards on a canvas (drag the touch pad to pick one,
// Next to open it, Back for the title menu), a drifting sky seen through its camera, the lock
// overlay and the black lines shown while a new world is revealed.
using SytaVel;
using UnityEngine;
using UnityEngine.UI;

namespace Player.Scenes
{
    public static class WorldsMap
    {
        public static void Register()
        {
            Host.RegisterScene("WorldsMap", BuildScene);
        }

        /// <summary>
        /// The controller sits on the root and takes the camera's TouchAgent. Advancing to a new
        /// world waits 1 second and then runs for 2.
        /// </summary>
        static void BuildScene()
        {
            GameObject root = Build.Object("Worlds Map");
            WorldSelectController controller = root.AddComponent<WorldSelectController>();
            TouchAgent agent = Build.Camera("Main Camera", root.transform, 0, 1000, 360);
            controller.cam = agent.cam;
            controller.touchAgent = agent;
            controller.advanceStartDelay = 1;
            controller.advanceDuration = 2;

            // Built at the same 0, 1000 that goes to Build.Camera, as VideoPlayer places its video
            // at its camera's 0, 3000.
            GameObject sky = Build.Object("Sky", root.transform, 0, 1000, 10);
            Build.Sprite(sky, "sky");
            controller.skyMover = Mover(sky);

            Transform canvas = Build.Ui("Canvas", root.transform).transform;
            controller.touchPad = Build.Ui("Touch Pad", canvas).AddComponent<TouchPad>();
            controller.allWorldsTransform = (RectTransform)Build.Ui("All Worlds", canvas).transform;
            // worlds and worldSprites both hold three entries sharing one index.
            controller.worlds = new WorldIcon[3];
            controller.worldSprites = new Sprite[3];
            for (int i = 0; i < 3; i++)
            {
                // Cards stand 600 apart at x 0, 600 and 1200, with index 0 to 2. Their sprites are
                // named "world 1" to "world 3".
                controller.worlds[i] = Icon("World " + (i + 1), controller.allWorldsTransform, i * 600, i);
                controller.worldSprites[i] = Build.Blank("world " + (i + 1));
            }

            LockOverlay overlay = Build.Ui("Lock Overlay", canvas).AddComponent<LockOverlay>();
            overlay.myGameObject = overlay.gameObject;
            overlay.text = Build.Text("Lock Text", overlay.transform);

            controller.hudGameObject = Build.Ui("HUD", canvas);
            Build.Button("Back", controller.hudGameObject.transform, controller.BackButton_Click);
            Build.Button("Next", controller.hudGameObject.transform, controller.nextButton_Click);
            // The black lines stay hidden until a world reveal shows them.
            controller.blackLinesGameObject = Build.Ui("Black Lines", canvas);
            controller.blackLinesGameObject.SetActive(false);
        }

        static WorldIcon Icon(string name, Transform parent, float x, int index)
        {
            GameObject go = Build.Ui(name + " Icon", parent);
            WorldIcon icon = go.AddComponent<WorldIcon>();
            icon.myTransform = (RectTransform)go.transform;
            icon.myTransform.anchoredPosition = new Vector2(x, 0);
            icon.index = index;
            // A card's scale runs from 0.6 to 1.
            icon.minScale = 0.6f;
            icon.maxScale = 1;
            icon.image = go.AddComponent<Image>();
            go.AddComponent<Button>().onClick.AddListener(icon.OnButton_Click);
            icon.myAnimator = go.AddComponent<Animator>();
            icon.titleText = Build.Text(name + " Title", go.transform);
            // The title text gets a localizer with empty font options, like the labels of the
            // title menu.
            icon.titleLocalizer = icon.titleText.gameObject.AddComponent<TextLocalizer>();
            icon.titleLocalizer.options = new FontOptions[0];
            icon.levelsText = Build.Text(name + " Levels", go.transform);
            icon.starsText = Build.Text(name + " Stars", go.transform);
            // These four graphics are the card's maskable parts: its image and its three texts.
            icon.graphics = new MaskableGraphic[] { icon.image, icon.titleText, icon.levelsText, icon.starsText };
            return icon;
        }

        /// <summary>A sky drifting slowly, wrapping every screen width.</summary>
        public static MapBackgroundMover Mover(GameObject sky)
        {
            MapBackgroundMover mover = sky.AddComponent<MapBackgroundMover>();
            mover.myTransform = sky.transform;
            // The sky drifts at -10 and moves at 300 for half a second when sped up. It wraps
            // every 1280 units.
            mover.speed = -10;
            mover.fastSpeed = 300;
            mover.fastDuration = 0.5f;
            mover.wrapWidth = 1280;
            return mover;
        }
    }
}
