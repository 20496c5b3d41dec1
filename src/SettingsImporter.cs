/*
 * Loads game settings and level data from text kept in the serialized paths and contents arrays,
 * which GrabFileContents fills from StreamingAssets in the editor. Each public Import method
 * starts the GetReader coroutine, which waits for the end of the frame and finds the matching
 * entry case-insensitively. It then hands a StringReader to a private parser that writes into
 * ItemsInfo, CoinsSettings or GameController and finally calls the caller's completion callback. A
 * level import chains coroutines: the level file lists group files, each group is loaded in turn
 * through the shared reader field, and behaviours are read synchronously. All parsers read lines
 * by position, so label lines are skipped by count and the layout must match exactly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
public class SettingsImporter : MonoBehaviour
{

    private static SettingsImporter _instance;

    /// <summary>
    /// Rebuilt by each level import. It holds groups in file order with wave-change markers between
    /// them, and it is complete only once the done callback has run.
    /// </summary>
    private List<EnemyGroup> groups;

    /// <summary>
    /// Private parsers take this shape: they receive the reader and the caller's callback, and they
    /// are the ones who invoke that callback.
    /// </summary>
    public delegate void FileReadingDone(TextReader reader,ImportingDone done);

    /// <summary>
    /// Set by GetReader only when publicVarriable is true. CreateFromFile reads it after waiting,
    /// and each group load overwrites it, so group loads must not overlap.
    /// </summary>
    TextReader reader;
    /// <summary>
    /// Keys are relative, extension-less and backslash-separated, compared case-insensitively, and
    /// match contents by index.
    /// </summary>
    public string[] paths;
    public string[] contents;
	private void Awake ()
	{
	    _instance = this;
	}
	
	private void OnDestroy ()
	{
	    _instance = null;
	}
	
    public static SettingsImporter Instance { get { return _instance; } }

    public List<EnemyGroup> LevelImported { get { return groups; } }

    public delegate void ImportingDone();



    public void ImportHeroesSetting(ImportingDone importingDoneMethod)
    {
        StartCoroutine(GetReader(@"Settings\Heroes", _ImportHeroesSetting, importingDoneMethod, false));
    }

    /// <summary>
    /// Each record is 11 lines: a leading line consumed by the loop test, hero index, a skipped
    /// line, level index, a skipped line, then aim duration, health, reload speed, shooting speed,
    /// turbo power and a trailing line. The hero index must be below HEROES_COUNT and the level
    /// below 5, or the array access throws.
    /// </summary>
    private void _ImportHeroesSetting(TextReader reader, ImportingDone importingDoneMethod)
    {

        // Every hero/level pair is allocated first, so pairs absent from the file keep default
        // HeroInfo values.
        ItemsInfo.Instance.heroesInfo = new HeroInfo[ItemsInfo.HEROES_COUNT][];
        for (int i = 0; i < ItemsInfo.Instance.heroesInfo.Length; i++)
        {
            ItemsInfo.Instance.heroesInfo[i] = new HeroInfo[5];
            for (int j = 0; j < ItemsInfo.Instance.heroesInfo[i].Length; j++)
            {
                ItemsInfo.Instance.heroesInfo[i][j] = new HeroInfo();
            }
        }

        string line;
        int heroIndex, levelIndex;

        // The loop ends only when a record's leading line is null; a file cut off mid-record makes
        // int.Parse receive null and throw.
        while ((line = reader.ReadLine()) != null)
        {
            heroIndex = int.Parse(reader.ReadLine());
            reader.ReadLine();
            levelIndex = int.Parse(reader.ReadLine());

            reader.ReadLine();

            ItemsInfo.Instance.heroesInfo[heroIndex][levelIndex].aimDuration = float.Parse(reader.ReadLine());
            
            ItemsInfo.Instance.heroesInfo[heroIndex][levelIndex].health = int.Parse(reader.ReadLine());
            ItemsInfo.Instance.heroesInfo[heroIndex][levelIndex].reloadSpeed = float.Parse(reader.ReadLine());
            ItemsInfo.Instance.heroesInfo[heroIndex][levelIndex].shootingSpeed = float.Parse(reader.ReadLine());
            ItemsInfo.Instance.heroesInfo[heroIndex][levelIndex].turboPower = int.Parse(reader.ReadLine());

            reader.ReadLine();
            
        }
        reader.Close();
        if (importingDoneMethod != null) importingDoneMethod();
    }

    public void ImportGunsSetting(ImportingDone importingDoneMethod)
    {
        StartCoroutine(GetReader(@"Settings\Guns", _ImportGunsSetting, importingDoneMethod, false));
    }



    /// <summary>
    /// Uses the same 11-line record layout as the hero import but with five integer fields, and the
    /// gun table is also sized by HEROES_COUNT.
    /// </summary>
    private void _ImportGunsSetting(TextReader reader, ImportingDone importingDoneMethod)
    {
       
        ItemsInfo.Instance.gunsInfo = new GunInfo[ItemsInfo.HEROES_COUNT][];
        for (int i = 0; i < ItemsInfo.Instance.gunsInfo.Length; i++)
        {
            ItemsInfo.Instance.gunsInfo[i] = new GunInfo[5];
            for (int j = 0; j < ItemsInfo.Instance.gunsInfo[i].Length; j++)
            {
                ItemsInfo.Instance.gunsInfo[i][j] = new GunInfo();
            }
        }

        string line;
        int gunIndex, levelIndex;

        while ((line = reader.ReadLine()) != null)
        {
            gunIndex = int.Parse(reader.ReadLine());
            reader.ReadLine();
            levelIndex = int.Parse(reader.ReadLine());

            reader.ReadLine();

            ItemsInfo.Instance.gunsInfo[gunIndex][levelIndex].FirePower = int.Parse(reader.ReadLine());
            ItemsInfo.Instance.gunsInfo[gunIndex][levelIndex].FireRange = int.Parse(reader.ReadLine());
            ItemsInfo.Instance.gunsInfo[gunIndex][levelIndex].TurboPower = int.Parse(reader.ReadLine());
            ItemsInfo.Instance.gunsInfo[gunIndex][levelIndex].TurboRange = int.Parse(reader.ReadLine());
            ItemsInfo.Instance.gunsInfo[gunIndex][levelIndex].MagazineCapacity = int.Parse(reader.ReadLine());
            reader.ReadLine();

        }
        reader.Close();
        if (importingDoneMethod != null) importingDoneMethod();
    }


    public void ImportLevel(string levelfile, ImportingDone importingDoneMethod)
    {
        // For example, "L1" becomes the key "Levels\L1".
        string levelPath = string.Format(@"Levels\{0}", levelfile);
        StartCoroutine(GetReader(levelPath, _ImportLevel, importingDoneMethod, false));
    }

    private void _ImportLevel(TextReader reader, ImportingDone importingDoneMethod)
    {
        // Continues as a coroutine because each group file is fetched through GetReader, which
        // waits a frame.
        StartCoroutine(_ImportLevelHelper(reader, importingDoneMethod));
    }

    private IEnumerator _ImportLevelHelper(TextReader reader, ImportingDone importingDoneMethod)
    {
        string groupDir = @"Levels\Groups\";
        // The list is reset before the checks, so a failed import leaves it empty and never calls
        // the done callback.
        groups = new List<EnemyGroup>();
       
        if (reader == null)
        {
            UIManager.Instance.Message("Reader null", string.Empty);
            yield break;
        }

        string line = reader.ReadLine();

        // The first line must equal this header exactly; the second line is ignored.
        if (line != "V'R'HLF")
        {
            UIManager.Instance.Message("Bad Level File", line);
            yield break;
        }

        reader.ReadLine();

        while ((line = reader.ReadLine()) != null)
        {
            // A marker line adds a wave-change entry instead of loading a group file.
            if (line == "WCh")
            {
                groups.Add(EnemyGroup.CreateWaveChange());
                continue;
            }

            // Only the name stem of the listed path is used, so "x/y/G3.txt" loads
            // "Levels\Groups\G3". Yielding waits until that group has been added, which keeps the
            // list in file order.
            yield return StartCoroutine(CreateFromFile(groupDir + GetFilenameWithoutExtention(line), groups));
        }
        reader.Close();
        if (importingDoneMethod != null) importingDoneMethod();
    }

    /// <summary>
    /// Scans backward, and each '.' moves the end to just before it, so the leftmost dot after the
    /// last separator wins: "a/b/c.tar.gz" gives "c". For "a/c.txt" the dot at 3 sets the end to 2,
    /// then '/' at 1 returns Substring(2, 1), which is "c". With no dot the stem runs to the end;
    /// with no '/' or '\' the result is "-".
    /// </summary>
    public static string GetFilenameWithoutExtention(string line)
    {
        int lastgapIndex = line.Length - 1;
        for (int i = line.Length - 1; i >= 0; i--)
        {
            if (line[i] == '.')
            lastgapIndex = i-1;
            if (line[i] == '/' || line[i] == '\\')
                return line.Substring(i + 1, lastgapIndex - i);

        }

        return "-";
    }

    IEnumerator CreateFromFile(string filename, List<EnemyGroup> groups)
    {
        // With no parse method and publicVarriable true, GetReader only stores the reader in the
        // field; yielding on it waits for the lookup, including its end-of-frame wait.
        yield return StartCoroutine(GetReader(filename, null, null, true));
        if (reader.ReadLine() != "GW")
        {
            UIManager.Instance.Message("Bad File", Path.GetFileNameWithoutExtension(filename));
            yield break;
        }

        // The line after the header is passed to the EnemyGroup constructor, and one more line is
        // skipped.
        EnemyGroup group = new EnemyGroup(reader.ReadLine());

        //GENDER
        reader.ReadLine();
        bool firstOne = true;




        string line;
        // Each record is a line consumed by the loop test, type id, moment and behaviour name,
        // plus one more line when a behaviour is named.
        while ((line = reader.ReadLine()) != null)
        {
            int typeId = int.Parse(reader.ReadLine());
            float moment = float.Parse(reader.ReadLine());
            string behaveName = reader.ReadLine();
            DestinationTime[] destinationBehave = null;
            // The prefix test ignores case, and Substring(9) drops the nine prefix characters:
            // "Behavior-Zig.dat" gives "Zig.dat", whose extension GetBehavior strips.
            if (behaveName.ToLower().StartsWith("behavior-"))
            {
                //Get behavior
                string behaveNameTrue = behaveName.Substring(9);

                destinationBehave = GetBehavior(behaveNameTrue);
                reader.ReadLine();
            }

            int variation = 0;
            // Ids above 100 encode carrier variations: 101 gives variation 0 and 103 gives
            // variation 2.
            if (typeId > 100)
            {
                variation = typeId - 101;
                typeId = (int)EnemyType.Carrier;
            }

            // The first enemy in a group spawns no earlier than moment 1: 0.3 becomes 1, while 4
            // stays 4.
            if (firstOne)
            {
                moment = Math.Max(1, moment);
                firstOne = false;
            }
            group.AddEnemy(moment, (EnemyType)typeId, variation, destinationBehave);


        }

        reader.Close();

        groups.Add(group);
    }
    #region Enemy Behavior

    /// <summary>
    /// Reads synchronously from the cached contents and returns null when the first line is not the
    /// expected header. After the seven header lines, each point is a triple of x, y and an arrival
    /// time that is skipped; points are returned in file order.
    /// </summary>
    private DestinationTime[] GetBehavior(string behaviorName)
    {

        TextReader behaviorReader = GetFileContentAsReader(@"Levels\Groups\Behaviors\" + Path.GetFileNameWithoutExtension(behaviorName));

        string line;

        // Behavior
        if (behaviorReader.ReadLine() != "Behavior") return null;

        //Version
        behaviorReader.ReadLine();
        //Actual Name
        behaviorReader.ReadLine();
        //Group Size
        behaviorReader.ReadLine();
        //Behavior Speed Type
        behaviorReader.ReadLine();
        //Animation Type
        behaviorReader.ReadLine();
        //Is Repetitive
        behaviorReader.ReadLine();

        List<DestinationTime> list = new List<DestinationTime>();

        while ((line = behaviorReader.ReadLine()) != null)
        {
            float x = float.Parse(line);
            float y = float.Parse(behaviorReader.ReadLine());


            //Arrival Time
            behaviorReader.ReadLine();

            list.Add(new DestinationTime(x, y));
        }
        return list.ToArray();

    }

    #endregion

    public void ImportEnemiesSetting(ImportingDone importingDoneMethod)
    {
        StartCoroutine(GetReader(@"Settings\Enemies", _ImportEnemiesSetting, importingDoneMethod, false));

    }

    /// <summary>
    /// Both arrays are replaced before the header check, so a wrong header leaves new
    /// default-filled arrays and the done callback is not called. CoinsSettings must already exist.
    /// </summary>
    private void _ImportEnemiesSetting(TextReader reader, ImportingDone importingDoneMethod)
    {

        ItemsInfo.Instance.enemiesInfo = new EnemyInfo[(int)EnemyType.LastIndex];
        CoinsSettings.Instance.enemyCoins = new int[(int)EnemyType.LastIndex];
       
        string line = reader.ReadLine();
        if (line != "CSF*")
        {
            return;
        }

        reader.ReadLine();

        // Each record is a loop line, enemy type, a skipped line, damage in thousandths (2500
        // gives 2.5), a skipped line, the resistance ids, the coin amount and a trailing line.
        while ((line = reader.ReadLine()) != null)
        {

            int enemyType = int.Parse(reader.ReadLine());
            reader.ReadLine();

            ItemsInfo.Instance.enemiesInfo[enemyType].damageAmount = int.Parse(reader.ReadLine()) / 1000f;

            reader.ReadLine();
           
            List<int> cannons = new List<int>();

           
            // Reads ids until a line fails to parse, whether text, blank or end of input; that
            // line is consumed as the list terminator.
            bool isParsed = true;
            do
            {
                string cannonLine = reader.ReadLine();
                int resistanceId;
                isParsed = int.TryParse(cannonLine, out resistanceId);
                if (isParsed)
                    cannons.Add(resistanceId);
            } while (isParsed);



            CoinsSettings.Instance.enemyCoins[enemyType] = int.Parse(reader.ReadLine());

            reader.ReadLine();
            
           

            ItemsInfo.Instance.enemiesInfo[enemyType].resistants = cannons.ToArray();


        }
        reader.Close();

        if (importingDoneMethod != null) importingDoneMethod();
    }

    public void ImportLevelEditorFiles(ImportingDone importingDoneMethod)
    {
        StartCoroutine(GetReader(@"_leveleditor", _ImportLevelEditorFiles, importingDoneMethod, false));
    }

    /// <summary>
    /// Reads a fixed header of alternating label and value lines: the level file name, world number
    /// and horse level.
    /// </summary>
    private void _ImportLevelEditorFiles(TextReader reader, ImportingDone importingDoneMethod)
    {
        reader.ReadLine();

        ItemsInfo.Instance.levelFileNameFromLEvelEditor = reader.ReadLine();

        reader.ReadLine();
        
        string worldNo = reader.ReadLine();
        int worldIndex = 0;
        // A non-numeric world number leaves worldIndex at 0.
        int.TryParse(worldNo, out worldIndex);

        GameController.Instance.worldIndex = worldIndex;

        reader.ReadLine();

        ItemsInfo.Instance.horseLevelFromLevelEditor = int.Parse(reader.ReadLine());
        
        reader.ReadLine();
        
        ItemsInfo.Instance.heroesLevelfromEditor = new int[5];
        ItemsInfo.Instance.gunsLevelfromEditor = new int[5];
        string line;

        // Lines other than "CHARACTER" are skipped until one starts a character block.
        while ((line = reader.ReadLine()) != null)
        {

            if(line == "CHARACTER")
            {
                reader.ReadLine();

                int heroIndex = int.Parse(reader.ReadLine());

                reader.ReadLine();

                int heroLevel, gunLevel;
                heroLevel = int.Parse(reader.ReadLine());


                

                reader.ReadLine();

                gunLevel = int.Parse(reader.ReadLine());

                // Heroes with an index of 5 or more are ignored; hero and gun levels share the
                // hero's index.
                if(heroIndex < ItemsInfo.Instance.heroesLevelfromEditor.Length)
                {
                    ItemsInfo.Instance.heroesLevelfromEditor[heroIndex] = heroLevel;
                    ItemsInfo.Instance.gunsLevelfromEditor[heroIndex] = gunLevel;

                }

            }
        }

        reader.Close();
        if (importingDoneMethod != null) importingDoneMethod();

    }

    public void ImportHorseSettings(ImportingDone importDoneMethod)
    {
        StartCoroutine(GetReader(@"Settings\Carts", _ImportHorseSettings, importDoneMethod, false));
    }

    /// <summary>
    /// Each cart record is 9 lines: a loop line, cart index (0 to 4), a skipped line, normal speed,
    /// fast speed, a skipped line, rush duration, rush fill duration and a trailing line.
    /// </summary>
    private void _ImportHorseSettings(TextReader reader,ImportingDone importDoneMethod)
    {

        ItemsInfo.Instance.cartsInfo = new CartInfo[5];

        string line;

        while ((line = reader.ReadLine()) != null)
        {
            int cartIndex = int.Parse(reader.ReadLine());

            reader.ReadLine();

            ItemsInfo.Instance.cartsInfo[cartIndex] = new CartInfo();

            ItemsInfo.Instance.cartsInfo[cartIndex].normalSpeed = int.Parse(reader.ReadLine());
            ItemsInfo.Instance.cartsInfo[cartIndex].fastSpeed = int.Parse(reader.ReadLine());

            reader.ReadLine();

            ItemsInfo.Instance.cartsInfo[cartIndex].rushDuration = float.Parse(reader.ReadLine());
            ItemsInfo.Instance.cartsInfo[cartIndex].rushFillDuration = float.Parse(reader.ReadLine());

            reader.ReadLine();
            
        }


       

        if (importDoneMethod != null) importDoneMethod();
    }

    public void ImportShieldSettings(ImportingDone importDoneMethod)
    {
        StartCoroutine(GetReader(@"Settings\Shield", _ImportShieldSettings, importDoneMethod, false));
    }

    /// <summary>
    /// One skipped line is followed by four floats, which are passed to ShieldSettingImported in a
    /// different order: power per level and max power first.
    /// </summary>
    private void _ImportShieldSettings(TextReader reader, ImportingDone importDoneMethod)
    {
        reader.ReadLine();

        float reconstActionDuration = float.Parse(reader.ReadLine());
        float reconstDuration = float.Parse(reader.ReadLine());
        float powerPerLevel = float.Parse(reader.ReadLine());
        float maxPower = float.Parse(reader.ReadLine());

        reader.Close();

        ItemsInfo.Instance.ShieldSettingImported(powerPerLevel, maxPower, reconstActionDuration, reconstDuration);
        if (importDoneMethod != null) importDoneMethod();

    }

    #region Helpers


    /// <summary>
    /// Editor context-menu action. Because the arrays are public fields, Unity saves them with the
    /// component, so runtime lookups read no files; it must be run again after StreamingAssets
    /// changes.
    /// </summary>
    [ContextMenu("grab file contents")]
    public void GrabFileContents()
    {
        List<string> paths = new List<string>();
        List<string> contenes = new List<string>();
        
        var inf = new DirectoryInfo(Application.streamingAssetsPath);

        Explore(Application.streamingAssetsPath + Path.DirectorySeparatorChar, inf, paths, contenes);

        this.paths = paths.ToArray();
        this.contents = contenes.ToArray();
        
        Debug.Log("Search ended");

    }

    /// <summary>
    /// Walks depth-first, taking a directory's files before its subdirectories. commonPath must end
    /// with the separator so that Substring leaves a relative path.
    /// </summary>
    private void Explore(string commonPath, DirectoryInfo directory, List<string> ppaths, List<string> ccontents)
    {
        var files = directory.GetFiles();
        for (int i = 0; i < files.Length; i++)
        {
            // Skips Unity .meta files, along with any other name ending in those letters.
            if (files[i].Name.EndsWith("meta"))
                continue;

            string filename = Path.Combine(files[i].Directory.FullName, Path.GetFileNameWithoutExtension(files[i].FullName));
            // Stored relative to StreamingAssets and without extension, with the backslash
            // separator the lookups use, e.g. "Settings\Heroes".
            ppaths.Add(filename.Substring(commonPath.Length).Replace(Path.DirectorySeparatorChar, '\\'));
            var reader = new StreamReader(files[i].FullName);
            ccontents.Add(reader.ReadToEnd());

            reader.Close();

        }

        var directories = directory.GetDirectories();
        for (int i = 0; i < directories.Length; i++)
        {
            Explore(commonPath, directories[i], ppaths, ccontents);
        }


    }

    /// <summary>
    /// A linear case-insensitive search that builds a fresh StringReader on each call and returns
    /// null when nothing matches. With duplicate keys, such as files differing only in extension,
    /// the first entry wins.
    /// </summary>
    public TextReader GetFileContentAsReader(string file)
    {
        for (int i = 0; i < paths.Length; i++)
        {
            if (paths[i].ToLower().Equals(file.ToLower()))
            {
                return new StringReader(contents[i]);
            }
        }

        return null;
    }

    /// <summary>
    /// Always waits for the end of the frame before looking up the key, so callbacks never run
    /// during the calling frame. If no key matches, neither methodDone nor the done callback runs.
    /// </summary>
    private IEnumerator GetReader(string file, FileReadingDone methodDone,
        ImportingDone importingDoneMethod, bool publicVarriable)
    {
        string path = string.Format("{0}/{1}.dat", Application.streamingAssetsPath, file);
        
        yield return new WaitForEndOfFrame();

        for (int i = 0; i < paths.Length; i++)
        {
            if (paths[i].ToLower().Equals(file.ToLower()))
            {

                if (publicVarriable)
                {
                    reader = new StringReader(contents[i]);
                    if (methodDone != null) methodDone(reader, importingDoneMethod);
                }
                else
                {
                    TextReader r = new StringReader(contents[i]);
                    if (methodDone != null) methodDone(r, importingDoneMethod);

                }

                yield break;
            }
        }
    }
    #endregion


}
