// The TestScene, the developers' bench, opened on its own (--scene TestScene): a hit button and a
// start-game button, the frame-rate text anchored to the screen edge, a slider, and a car between
// two overlapping level bound volumes. Nothing here comes from the Loader, so the buttons get the
// scene's touch agent and no sound.
using UnityEngine;

namespace Player.Scenes
{
    public static class TestScene
    {
        public static void Register()
        {
            Host.RegisterScene("TestScene", BuildScene);
        }

        static void BuildScene()
        {
            Transform root = Build.Object("Test Scene", null, 0, -5000).transform;
            TouchAgent agent = Build.Camera("Test Camera", root, 0, 0, 90);
            CameraFixer fixer = agent.gameObject.AddComponent<CameraFixer>();
            fixer.camera = agent.cam;
            fixer.fixedWidth = 160;

            global::TestScene test = root.gameObject.AddComponent<global::TestScene>();
            test.text = Build.TextMesh("Hit Text", root, 0, 60);
            test.fpsText = Build.TextMesh("FPS Text", root, 110, 80);
            test.buttonLog = Build.TextMesh("Button Log", root, 0, 40);
            test.button = Button("Hit Button", root, 0, 20, agent);
            test.startGameButton = Button("Start Game", root, 0, -10, agent);

            // Laid out for 4:3 at size 90; the frame-rate text keeps to the right edge.
            AnchorManager anchors = root.gameObject.AddComponent<AnchorManager>();
            anchors.cam = agent.cam;
            anchors.originalCamSize = 90;
            anchors.rights = new[] { test.fpsText.transform };
            anchors.lefts = anchors.tops = anchors.bottoms = anchors.fullScreenSprites = new Transform[0];

            SpriteSlider slider = Build.Object<SpriteSlider>("Slider", root, 0, -40);
            GameObject handle = Build.Object("Slider Handle", slider.transform, -50, 0);
            Build.Sprite(handle, "slider handle");
            slider.myCollider = Build.Box(handle, 10, 10);
            slider.touchAgent = agent;
            slider.handleTransform = handle.transform;
            slider.valueBarTransform = Build.Object("Slider Bar", slider.transform).transform;
            slider.valueBarTransform.localScale = new Vector3(0, 1, 1);
            slider.handleMin = new Vector3(-50, 0, 0);
            slider.handleMax = new Vector3(50, 0, 0);

            GameObject car = Build.Object("Car", root, 40, -70);
            car.AddComponent<BoxCollider>().size = new Vector3(10, 10, 10);
            car.AddComponent<Rigidbody>();
            car.AddComponent<Car>();
            Bounds("Level Bounds 1", root, 0);
            Bounds("Level Bounds 2", root, 80);
        }

        static ColorButton Button(string name, Transform parent, float x, float y, TouchAgent agent)
        {
            ColorButton button = Build.ColorButton(name, parent, x, y, 40, 16, agent);
            button.soundState = ColorButton.ButtonSoundState.None;
            return button;
        }

        static void Bounds(string name, Transform parent, float x)
        {
            BoxCollider box = Build.Object<BoxCollider>(name, parent, x, -70);
            box.isTrigger = true;
            box.size = new Vector3(100, 40, 40);
            box.gameObject.AddComponent<LevelBounds>();
        }
    }
}
