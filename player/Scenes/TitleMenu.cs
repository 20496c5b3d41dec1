// The TitleMenu scene: its Scene component with the camera and the touch agent that read touches.
using UnityEngine;

namespace Player.Scenes
{
    public static class TitleMenu
    {
        public static void Register()
        {
            Host.RegisterScene("TitleMenu", BuildScene);
        }

        static void BuildScene()
        {
            GameObject root = Build.Object("Title Menu");
            TouchAgent agent = Build.Camera("Main Camera", root.transform, 0, 0, 100);
            Scene scene = root.AddComponent<Scene>();
            scene.cam = agent.cam;
            scene.touchAgent = agent;
        }
    }
}
