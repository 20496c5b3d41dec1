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
        // A plain message runs the same callback from either button.
        noMethod = doneMethod;
        _Activate(text, false);
    }

    public void Ask(string text,GameController.generalDelegate yesMethod=null,
        GameController.generalDelegate noMethod = null)
    {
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
        // The callback runs before the box is hidden. A callback that opens a new message is then
        // hidden at once.
        if (yesMethod != null)
            yesMethod();
        Deactivate();
    }
    public void NoButton_OnPressed()
    {
        if (noMethod != null)
            noMethod();
        Deactivate();
    }
}
