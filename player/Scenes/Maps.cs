// The levels map of each world (Map1, Map2, Map3): a strip of level icons that slides under the
// camera (drag to move a level, tap the centred one to play it), the glow behind the level to play
// next, a drifting sky, and the menu's Back and Store buttons.
using UnityEngine;

namespace Player.Scenes
{
    public static class Maps
    {
        public static void Register()
        {
            // Map3 gets a level count of zero, so its levels array is empty and the icon loop in
            // BuildScene adds no icons.
            Host.RegisterScene("Map1", () => BuildScene(1, 15));
            Host.RegisterScene("Map2", () => BuildScene(2, 10));
            Host.RegisterScene("Map3", () => BuildScene(3, 0));
        }

        /// <summary>
        /// The world number only names the root object ("Map 1" to "Map 3"). Both the MapController
        /// and the MoveTo sit on the strip, and every level icon is a child of that strip, so
        /// moving the strip moves all the icons together.
        /// </summary>
        static void BuildScene(int world, int levelCount)
        {
            GameObject root = Build.Object("Map " + world);
            GameObject strip = Build.Object("Levels", root.transform, 0, 1950);
            MapController controller = strip.AddComponent<MapController>();
            TouchAgent agent = Build.Camera("Main Camera", root.transform, 0, 2000, 360);
            controller.cam = agent.cam;
            controller.touchAgent = agent;
            // The CameraInfo goes on the camera's own object and is given the same camera and
            // transform as the touch agent.
            controller.camInfo = agent.gameObject.AddComponent<CameraInfo>();
            controller.camInfo.cam = agent.cam;
            controller.camInfo.cameraTransform = agent.transform;
            controller.myTransform = strip.transform;
            controller.moveTo = strip.AddComponent<MoveTo>();
            controller.moveTo.TargetTransform = strip.transform;
            controller.DragLength = 200;
            controller.DragTest = 100;
            // These two sprites stay with the controller, while every star renderer on an icon is
            // built with the "star" sprite.
            controller.fullStar = Build.Blank("full star");
            controller.emptyStar = Build.Blank("empty star");
            controller.unlockSound = Build.Audio(root, Build.Clip("unlock"));

            // The sky hangs from the root and not from the strip, so sliding the levels does not
            // carry it; WorldsMap.Mover is what moves it.
            GameObject sky = Build.Object("Sky", root.transform, 0, 2000, 10);
            Build.Sprite(sky, "sky");
            controller.skyMover = WorldsMap.Mover(sky);

            // Icons are numbered from 1. For example, Map2 gives "Level 1" to "Level 10" at
            // indices 0 to 9.
            controller.levels = new LevelIcon[levelCount];
            for (int i = 0; i < levelCount; i++)
                controller.levels[i] = Icon("Level " + (i + 1), strip.transform);

            // The back light is also outside the strip. It starts inactive and has a 0.5-long
            // "appear" clip, and the controller holds its transform twice: through backLight and
            // through backLightTransform.
            GameObject light = Build.Object("Back Light", root.transform);
            Build.Sprite(light, "back light");
            controller.backLight = light.AddComponent<LevelIconBackLight>();
            controller.backLight.myTransform = light.transform;
            controller.backLight.myGameObject = light;
            controller.backLight.myAnimation = light.AddComponent<Animation>();
            controller.backLight.myAnimation.AddClip(Build.Anim("appear", 0.5f), "appear");
            controller.backLightTransform = light.transform;
            light.SetActive(false);

            MenuUI menu = Build.Object<MenuUI>("Menu UI", root.transform);
            menu.myTransform = menu.transform;
            // The Back button hangs from the "Left" anchor at x -110 and uses the Back sound. The
            // Store button hangs from the "Right" anchor at x 110.
            menu.leftTransform = Build.Object("Left", menu.transform, -110).transform;
            menu.rightTransform = Build.Object("Right", menu.transform, 110).transform;
            menu.backButton = Build.ColorButton("Back", menu.leftTransform, 0, 0, 30, 30);
            menu.backButton.soundState = ColorButton.ButtonSoundState.Back;
            menu.storeButton = Build.ColorButton("Store", menu.rightTransform, 0, 0, 30, 30);
        }

        /// <summary>
        /// A level icon: its button, the tablet with the title and the lock, and three stars.
        /// </summary>
        static LevelIcon Icon(string name, Transform strip)
        {
            // The icon's button, its LevelIcon and its transforms all share the button's
            // GameObject, which is a child of the strip.
            ColorButton button = Build.ColorButton(name, strip, 0, 0, 150, 200);
            GameObject go = button.gameObject;
            LevelIcon icon = go.AddComponent<LevelIcon>();
            icon.myButton = button;
            icon.myGameObject = go;
            icon.myTransform = go.transform;
            icon.centerTransform = Build.Object(name + " Center", go.transform).transform;

            icon.infoTablet = Build.Object<LevelInfoTablet>(name + " Tablet", go.transform);
            // levelTitle is an array holding a single text mesh.
            icon.infoTablet.levelTitle = new[] { Build.TextMesh(name + " Title", icon.infoTablet.transform, 0, 40) };
            GameObject padlock = Build.Object(name + " Lock", icon.infoTablet.transform, 0, -20, -1);
            Build.Sprite(padlock, "lock");
            icon.infoTablet.lockGameObject = padlock;
            icon.infoTablet.lockAnimation = padlock.AddComponent<Animation>();
            // The lock gets two clips, "move" of length 0.5 and "break" of length 1.
            icon.infoTablet.lockAnimation.AddClip(Build.Anim("move", 0.5f), "move");
            icon.infoTablet.lockAnimation.AddClip(Build.Anim("break", 1), "break");

            icon.starsGameObject = Build.Object(name + " Stars", go.transform, 0, -80);
            icon.stars = new SpriteRenderer[3];
            for (int i = 0; i < 3; i++)
                icon.stars[i] = Build.Sprite(Build.Object(name + " Star " + (i + 1), icon.starsGameObject.transform, (i - 1) * 40), "star");
            return icon;
        }
    }
}
