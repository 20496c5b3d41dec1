/*
 * Activates the dialogue box with English or Farsi text, picked by the current string table's
 * language postfix, and switches that language between en and fa when L is pressed.
 */
using UnityEngine;

public class Tester : MonoBehaviour {
    public DialogueBox box;
    public string enText;
    public string farsiText;

    [ContextMenu("Show")]
    public void Show () {
        if (SytaVel.Localization.Instance.CurrentStringTable.languagePostfix == "en") {
            ShowEnglish();
        } else {
            ShowFarsi();
        }
    }

    public void ShowEnglish () {
        box.Activate(enText);
    }

    public void ShowFarsi () {
        box.Activate(farsiText);
    }

    public void ChangeLanguage () {
        // Any postfix other than en, not only fa, switches to en.
        if (SytaVel.Localization.Instance.CurrentStringTable.languagePostfix == "en") {
            SytaVel.Localization.ChangeLanguage("fa");
        } else {
            SytaVel.Localization.ChangeLanguage("en");
        }
    }

    void Update () {
        if (Input.GetKeyDown(KeyCode.L)) {
            ChangeLanguage();
        }
    }
}
