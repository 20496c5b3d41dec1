/*
 * Fills a promotion screen with the single game chosen by SytaVelProduct. Every poster slot shows
 * that game's image, and the download buttons appear only when the game is available. The layout
 * follows the canvas shape at Start. The back button destroys the screen before running the stored
 * callback, and the download button opens the game's url.
 */
using UnityEngine;
using UnityEngine.UI;
using RTLService;
using System;

namespace SytaVel
{
    /// <summary>
    /// Used to Show other games in product
    /// </summary>
    public class OtherGamesSceneController : MonoBehaviour
    {
        public RectTransform canvasTransform;
        public GameObject landscapeLayout;
        public GameObject portraitLayout;
        public Image[] gamePosters;
        public GameObject[] downloadButtons;
        public Text[] downloadTexts;

        /// <summary>
        /// Set by SytaVelProduct before the prefab is instantiated, and read once in Start.
        /// </summary>
        public static GameInfo game;
        public static Action doneAction;

        private bool isPortrait;

        void Start()
        {
            SetUpScreenOrientation();
            // downloadButtons and downloadTexts are indexed alongside gamePosters, so each needs
            // at least as many entries.
            for (int i = 0; i < gamePosters.Length; i++)
            {
                gamePosters[i].sprite = game.image;
                if (game.isAvailable)
                {
                    downloadButtons[i].SetActive(true);
                    // An empty button text leaves the prefab's own label unchanged.
                    if (!string.IsNullOrEmpty(game.buttonText))
                    {
                        downloadTexts[i].text = RTL.GetText(game.buttonText);
                    }
                }
                else
                {
                    downloadButtons[i].SetActive(false);
                }
            }
        }

        public void SetUpScreenOrientation()
        {
            // A canvas that is exactly square counts as landscape.
            isPortrait = canvasTransform.rect.width < canvasTransform.rect.height;
            portraitLayout.SetActive(isPortrait);
            landscapeLayout.SetActive(!isPortrait);
        }
        #region onclick Methods
        public void GoBackButton_Click()
        {
            DestroyImmediate(gameObject);
            if (doneAction != null)
            {
                doneAction();
            }
        }

        public void DownloadButton_Click()
        {
            Application.OpenURL(game.url);
        }
        #endregion
    }
}
