// The VideoPlayer scene: the video SceneManager asked for, a blank placeholder clip under its name
// that plays as the scene opens and tells VideoController when it ends, and a Skip button.
using UnityEngine;

namespace Player.Scenes
{
    public static class VideoPlayer
    {
        const float VideoLength = 5;

        public static void Register()
        {
            Host.RegisterScene("VideoPlayer", BuildScene);
        }

        static void BuildScene()
        {
            GameObject root = Build.Object("Video Player");
            Scene scene = root.AddComponent<Scene>();
            TouchAgent agent = Build.Camera("Main Camera", root.transform, 0, 3000, 360);
            scene.cam = agent.cam;
            scene.touchAgent = agent;

            string name = SceneManager.Instance.VideoScene;
            GameObject video = Build.Object(name, root.transform, 0, 3000);
            Build.Sprite(video, name);
            VideoController controller = video.AddComponent<VideoController>();
            RuntimeAnimatorController animatorController = new RuntimeAnimatorController { name = name };
            animatorController.AddState(name, VideoLength, null, "Finish");
            video.AddComponent<Animator>().runtimeAnimatorController = animatorController;

            Build.Button("Skip", Build.Ui("Canvas", root.transform).transform, controller.Finish);
        }
    }
}
