/*
 * Displays one dialog object in either a yes/no layout or a single-button message layout, and
 * stores the callbacks to run when a button is pressed. ShowMessage stores the same callback for
 * both buttons, so whichever button the message layout uses runs it.
 */
using UnityEngine;
using UnityEngine.UI;
public class MessageBox : MonoBehaviour {
    public GameObject myGameObject;
    public GameObject questionLayout;
    public GameObject messageLayout;
    public Text text;
    GameController.generalDelegate yesMethod;
    GameController.generalDelegate noMethod;
    bool isAskingQuestion;
    public void ShowMessage(string text, GameController.generalDelegate doneMethod = null)
    {
        yesMethod = doneMethod;
        noMethod = doneMethod;
        _Activate(text, false);
    }

    public void Ask(string text,GameController.generalDelegate yesMethod=null,
        GameController.generalDelegate noMethod = null)
    {
        // A new Ask replaces any callbacks from an earlier dialog that was never answered.
        this.yesMethod = yesMethod;
        this.noMethod = noMethod;
        _Activate(text, true);
    }

    void _Activate(string text, bool showQuestionLayout)
    {
        isAskingQuestion = showQuestionLayout;
        questionLayout.SetActive(showQuestionLayout);
        messageLayout.SetActive(!showQuestionLayout);
        myGameObject.SetActive(true);
        this.text.text = text;
    }

    public void Deactivate()
    {
        myGameObject.SetActive(false);
    }

    public void YesButton_OnPressed()
    {
        // The box is hidden before the callback runs, so a callback may open a new message.
        Deactivate();
        if (yesMethod != null)
            yesMethod();
    }
    public void NoButton_OnPressed()
    {
        // As with the yes button, the box is hidden before the callback runs.
        Deactivate();
        if (noMethod != null)
            noMethod();
    }
}
