// The Tester scene, a page of its own for trying the tutorials' dialogue box in both languages:
// the Tester with its two texts, the box seen through the scene's camera, and a "Show" button
// for the Show action of the Tester's context menu (L switches the language).
using SytaVel;
using UnityEngine;

namespace Player.Scenes
{
    public static class Tester
    {
        public static void Register()
        {
            Host.RegisterScene("Tester", BuildScene);
        }

        static void BuildScene()
        {
            GameObject root = Build.Object("Tester");
            TouchAgent agent = Build.Camera("Tester Camera", root.transform, 0, -5000, 100);
            global::Tester tester = root.AddComponent<global::Tester>();
            tester.box = DialogueBox(agent.transform, agent);
            tester.enText = "Tap on your hero, then on the enemy he should shoot.";
            tester.farsiText = "روی قهرمانت بزن، بعد روی دشمنی که باید به او شلیک کند.";
            GameObject canvas = Build.Ui("Canvas", root.transform);
            Build.Button("Show", canvas.transform, tester.Show);
        }

        /// <summary>
        /// The dialogue box under a camera: the box (its collider is its size), its text with the
        /// language's font, and the "tap to continue" mark. It starts hidden.
        /// </summary>
        public static DialogueBox DialogueBox(Transform camera, TouchAgent agent)
        {
            GameObject go = Build.Object("Dialogue", camera, 0, 0, 3);
            GameObject box = Build.Object("Dialogue Box", go.transform);
            Build.Sprite(box, "dialogue box");
            TextLocalizer text = Build.Object<TextMesh>("Dialogue Text", box.transform).gameObject.AddComponent<TextLocalizer>();
            text.options = new FontOptions[0];
            GameObject skipSign = Build.Object("Dialogue Skip Sign", box.transform, 40, -15);
            Build.Sprite(skipSign, "tap to continue");
            box.SetActive(false);

            DialogueBox dialogue = go.AddComponent<DialogueBox>();
            dialogue.myTransform = go.transform;
            dialogue.boxGameObject = box;
            dialogue.boxTransform = box.transform;
            dialogue.myCollider = Build.Box(box, 100, 40);
            dialogue.text = text;
            dialogue.skipSign = skipSign;
            dialogue.touchAgent = agent;
            return dialogue;
        }
    }
}
