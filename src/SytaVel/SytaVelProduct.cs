/*
 * Downloads a plain-text catalog of other games and drops any that are installed on the device. It
 * then loads each poster from a disk cache or the web, saving new downloads to the cache. The
 * first poster to load marks the product ready and raises OnReady. ShowProduct picks one of the
 * least-shown loaded games that is neither this app nor installed, passes it to
 * OtherGamesSceneController through static fields, raises OnShow and instantiates the prefab.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using UnityEngine;

namespace SytaVel
{
    /// <summary>
    /// Provides SDK and Manager for SytaVel games
    /// </summary>
    public class SytaVelProduct : MonoBehaviour
    {

        #region events, delegates
        public delegate void ready();

        /// <summary>
        /// will call when our shit is downloaded from web and its ready to show
        /// </summary>
        public static event ready OnReady;

        /// <summary>
        /// will call when promotion for new game is showed.
        /// </summary>
        public static event ready OnShow;
        #endregion

        #region serialized fields in inspector
        public bool isDebugEnabled;
        #endregion

        #region private fields
        private static SytaVelProduct _instance;
        #endregion

        #region public fileds
        public bool autoCheckForGames = true;
        public string fileUrl = "http://games-catalog.example/Products/games.xml";
        public GameObject prefab;
        public string bundleID;
        #endregion

        #region private fields
        /// <summary>
        /// Catalog entries in file order; their positions are the indices that loadedGames and
        /// seenGames use.
        /// </summary>
        private List<GameInfo> games = new List<GameInfo>();
        /// <summary>
        /// Indices into games whose poster became a sprite, in load order.
        /// </summary>
        private List<int> loadedGames = new List<int>();
        private bool isReady;
        /// <summary>
        /// Show counts for this session only, resized to games each time a catalog is parsed.
        /// </summary>
        int[] seenGames;
        Action doneAction;
        #endregion

        #region properties
        /// <summary>
        /// Is our game posters downloaded and its ready to show to user.
        /// </summary>
        public bool IsReady {
            get
            {
                return isReady;
            }
            private set
            {
                // Fires whenever the old value is false, before the new one is stored; every shown
                // caller sets true, so it runs once, on the first loaded poster.
                if (!isReady && OnReady != null)
                {
                    OnReady();
                }
                isReady = value;

            }
        }

        /// <summary>
        /// return a list of all our other games 
        /// </summary>
        public List<GameInfo> Games {
            get
            {
                return games;
            }
        }

        #endregion

        #region unity callbacks
        void Awake() {
            // A second instance destroys its whole GameObject and leaves the first in charge.
            if (_instance != null)
            {
                Destroy(gameObject);
                return;
            }
            _instance = this;
        }

        void Start() {
            if (string.IsNullOrEmpty(bundleID))
            {
                Debug.LogWarning("Sytavel BundleID is not set", this);
            } else
            {
                // Lowercased so it matches the lowercased catalog ids it is compared with.
                bundleID = bundleID.ToLower();
            }
            if (autoCheckForGames)
            {
                CheckForGames();
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// will Check For various Games on our site and will return when its ready to use.
        /// </summary>
        public void CheckForGames()
        {
            // Nothing clears games first, so each completed read appends its entries.
            StartCoroutine(ReadInfoFile());
        }

        /// <summary>
        /// Each record is title, id, poster url and store url, then a fifth line. A fifth line
        /// starting with * marks the game unavailable. Any other fifth line is the button text, and
        /// one more line after it is read and dropped.
        /// </summary>
        IEnumerator ReadInfoFile() {
            WWW www = new WWW(fileUrl);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                var reader = new StringReader(www.text);
                while (true) {
                    var line = reader.ReadLine();
                    // A blank line, such as one left at the end of the file, ends the list.
                    if (string.IsNullOrEmpty(line))
                        break;
                    GameInfo game = new GameInfo();
                    game.gameTitle = line;
                    game.id = reader.ReadLine();
                    game.imageUrl = reader.ReadLine();
                    game.url = reader.ReadLine();
                    var fifthLine = reader.ReadLine();
                    // The file ended inside a record, so the game is kept as unavailable without
                    // the installed check, and parsing stops.
                    if (fifthLine == null) {
                        game.isAvailable = false;
                        games.Add(game);
                        break;
                    }
                    if (fifthLine.StartsWith("*"))
                    {
                        game.isAvailable = false;
                    } else 
                    {
                        game.isAvailable = true;
                        game.buttonText = fifthLine;
                        //its a new file and might dont have other line
                        reader.ReadLine();
                    }
                    // Games found installed are never added, so they get no index.
                    if (!IsAppInstalled(game.id)) {
                        games.Add(game);
                    }
                }
                if (isDebugEnabled)
                {
                    DebugText("SytaVel games fetched.");
                }
                seenGames = new int[games.Count];
                // Posters are fetched only after a successful read; if the request fails, nothing
                // loads and IsReady stays false.
                FetchGamePosters();
            } else
            {
                if (isDebugEnabled) {
                    DebugText("Reading file error:" + www.error);
                }
            }
        }

        /// <summary>
        /// wiil Fetch GameIcons for all the other games in product
        /// this function will automatically call after getting info from our site
        /// </summary>
        public void FetchGamePosters()
        {
            StartCoroutine(_FetchGamePosters());
        }

        IEnumerator _FetchGamePosters()
        {
            for (int i = 0; i < games.Count; i++) {
                // This app's own entry gets no poster, so it never enters loadedGames.
                if (games[i].id.ToLower() == this.bundleID) {
                    continue;
                }
                // The cache name is only the last segment of the poster url, so two urls ending in
                // the same file name share one cached image.
                string cachePath = Application.persistentDataPath + "/SytaVel/" + Path.GetFileName(games[i].imageUrl);
                string dir = Path.GetDirectoryName(cachePath);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                if (File.Exists(cachePath))
                {
                    WWW www = new WWW("file:///" + cachePath);
                    // Posters load one at a time, because each yield waits for the current
                    // request.
                    yield return www;
                    if (string.IsNullOrEmpty(www.error))
                    {
                        // The sprite covers the whole texture, with its pivot at the bottom-left
                        // corner.
                        games[i].image = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0));
                        IsReady = true;
                        loadedGames.Add(i);
                        if (isDebugEnabled) {
                            DebugText("Poster of game " + games[i].gameTitle + " fetched from local disk");
                        }
                    }
                    else
                    {
                        if (isDebugEnabled) {
                            DebugText("Error fetching file from local disk, game " + games[i].gameTitle + ", image url=" + cachePath + " , error=" + www.error);
                        }
                    }
                }
                else
                {
                    WWW www = new WWW(games[i].imageUrl);
                    yield return www;
                    if (string.IsNullOrEmpty(www.error))
                    {
                        // Only web downloads are written to the cache, and they are re-encoded as
                        // PNG.
                        SaveTextureToFile(www.texture, cachePath);
                        games[i].image = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0));
                        IsReady = true;
                        loadedGames.Add(i);
                        if (isDebugEnabled) {
                            DebugText("Poster of game " + games[i].gameTitle + " fetched from internet");
                        }
                    }
                    else
                    {
                        if (isDebugEnabled) {
                        DebugText("Error fetching file from local disk, game " + games[i].gameTitle + ", image url=" + cachePath + " , error=" + www.error);
                        }
                    }
                }
            }
        }

        void SaveTextureToFile(Texture2D texture, string fileName)
        {
            var bytes = texture.EncodeToPNG();
            // FileMode.Create overwrites any existing file of that name.
            var file = File.Open(fileName, FileMode.Create);
            var binary = new BinaryWriter(file);
            binary.Write(bytes);
            file.Close();
        }

        /// <summary>
        /// Keeps the loaded games with the lowest show count. With counts 2, 1, 1 for indices 0, 1,
        /// 2: index 0 sets the minimum to 2, index 1 lowers it to 1 and restarts the list, and
        /// index 2 equals it and is added, leaving 1 and 2.
        /// </summary>
        void _ShowProduct(Action doneAction = null) {
            this.doneAction = doneAction;
            int minimumSeens = int.MaxValue;
            List<int> candidates = new List<int>();
            this.bundleID = this.bundleID.ToLower();
            for (int i = 0; i < loadedGames.Count; i++) {
                // Installation is checked again at each show, not only when the catalog is parsed.
                if (this.games[loadedGames[i]].id.ToLower() == this.bundleID ||
                    IsAppInstalled(this.games[loadedGames[i]].id))
                {
                    continue;
                }
                // The equality test must come before the lower test; in the other order, a game
                // that just lowered the minimum would be added twice.
                if (seenGames[loadedGames[i]] == minimumSeens) {
                    candidates.Add(loadedGames[i]);
                }
                if (seenGames[loadedGames[i]] < minimumSeens) {
                    minimumSeens = seenGames[loadedGames[i]];
                    candidates.Clear();
                    candidates.Add(loadedGames[i]);
                }
            }
            // At least one candidate is required. Random.Range with int bounds excludes the upper
            // bound, so each candidate is equally likely.
            int selectedGame = candidates[UnityEngine.Random.Range(0, candidates.Count)];
            // Counting the show here steers the next call toward the other least-seen games.
            seenGames[selectedGame]++;
            OtherGamesSceneController.game = this.games[selectedGame];
            OtherGamesSceneController.doneAction = doneAction;
            if (OnShow != null)
            {
                OnShow();
            }
            Instantiate(prefab);
        }

        /// <summary>
        /// if debug is enable you can use this method for debug logs.
        /// </summary>
        public void DebugText(string text) {
            Debug.Log(text);
        }
        #endregion

        #region static methods
        /// <summary>
        /// Show Promotion for the game download page!
        /// </summary>
        public static void ShowProduct(Action doneAction = null) {
            // Requires a SytaVelProduct to have run Awake in the scene. Otherwise _instance is
            // null.
            _instance._ShowProduct(doneAction);
        }

        /// <summary>
        /// Is download of game posters complete and ready to show on scene.
        /// </summary>
        public static bool IsLoaded {
            get
            {
                return _instance.isReady;
            }
        }

        /// <summary>
        /// return a bool to that specified package name is installed or not.
        /// </summary>
        /// <param name="bundleID"></param>
        public static bool IsAppInstalled(string bundleID)
        {
            // On any other platform every app reports as not installed, so nothing is filtered.
            if (Application.platform == RuntimePlatform.Android)
            {

                AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

                AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");

                AndroidJavaObject appInfo = null;
                try
                {
                    // getLaunchIntentForPackage returns null when the package has no launch
                    // intent, so an installed app without a launcher entry also counts as absent.
                    appInfo = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
                }
                catch (System.Exception msg)
                {
                    // A failed lookup is logged and treated as not installed.
                    Debug.Log("exception" + msg.Message);
                }

                if (appInfo == null) return false;
                return true;
            }
            return false;
        }
        #endregion
    }

    /// <summary>
    /// contain info about one of the games
    /// </summary>
    [Serializable]
    public class GameInfo
    {
        public string gameTitle;
        public string imageUrl;
        public Sprite image;
        public string url;
        public string buttonText;
        public bool isAvailable;
        /// <summary>
        /// Package identifier, compared lowercased with bundleID and passed to the installed check.
        /// </summary>
        public string id;
    }
}
