// The prefab SytaVelProduct shows for another game of the maker: a canvas as big as the screen with
// a landscape and a portrait layout, each with the poster, the download button and the back button.
using SytaVel;
using UnityEngine;
using UnityEngine.UI;

namespace Player.Scenes
{
    public static class OtherGames
    {
        public static GameObject Prefab()
        {
            GameObject go = Host.Prefab("Other Games");
            RectTransform canvas = go.AddComponent<RectTransform>();
            canvas.anchorMin = Vector2.zero;
            canvas.anchorMax = Vector2.one;
            canvas.sizeDelta = Vector2.zero;
            OtherGamesSceneController controller = go.AddComponent<OtherGamesSceneController>();
            controller.canvasTransform = canvas;
            controller.gamePosters = new Image[2];
            controller.downloadButtons = new GameObject[2];
            controller.downloadTexts = new Text[2];
            controller.landscapeLayout = Layout("Landscape", controller, 0);
            controller.portraitLayout = Layout("Portrait", controller, 1);
            return go;
        }

        static GameObject Layout(string name, OtherGamesSceneController controller, int i)
        {
            GameObject layout = Build.Ui(name, controller.transform);
            controller.gamePosters[i] = Build.Ui("Poster", layout.transform).AddComponent<Image>();
            Button download = Build.Button("Other Game Download", layout.transform, controller.DownloadButton_Click);
            controller.downloadButtons[i] = download.gameObject;
            controller.downloadTexts[i] = Build.Text("Download Text", download.transform, "Download");
            Build.Button("Other Game Back", layout.transform, controller.GoBackButton_Click);
            return layout;
        }
    }
}
