using UnityEngine;

public class UniClipboard {
    /* This class contain utilities to help you use copy and paste toxt*/

    private static IBoard _board;

    /// <summary>
    /// The board is created on first use and then kept for the rest of the process.
    /// </summary>
    private static IBoard board {
        get {
            if (_board == null) {
                if (Application.platform == RuntimePlatform.Android) _board = new AndroidBoard();
                else _board = new EditorBoard();
            }
            return _board;
        }
    }

    /// <summary> Set text to System Clipboard </summary>
    /// <param name="str">text</param>
    public static void SetText(string str) {
        Debug.Log("SetText");
        // The call goes to whichever board the getter returned.
        board.SetText(str);
    }

    /// <summary> Get text from System Clipboard </summary>
    /// <returns>text in clipboard</returns>
    public static string GetText() {
        return board.GetText();
    }
}

/// <summary> Unity Editor board </summary>
class EditorBoard : IBoard {
    /// <summary>
    /// Uses Unity's own copy buffer, which needs no native plugin.
    /// </summary>
    public void SetText(string str) {
        UnityEngine.GUIUtility.systemCopyBuffer = str;
    }

    public string GetText() {
        return UnityEngine.GUIUtility.systemCopyBuffer;
    }

}

/// <summary> Android Board </summary>
class AndroidBoard : IBoard {
    /// <summary>
    /// Built when the board is first created, so the Java class must be present in the Android
    /// build by then.
    /// </summary>
    private AndroidJavaClass cb = new AndroidJavaClass("jp.ne.donuts.uniclipboard.Clipboard");
    public void SetText(string str) {
        Debug.Log("Set Text At AndroidBoard: " + str);
        cb.CallStatic("setText", str);
    }

    public string GetText() {
        // Returns whatever the Java method returns, which may be null.
        return cb.CallStatic<string>("getText");
    }
}
