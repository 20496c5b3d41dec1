using UnityEngine;

/// <summary>
/// A menu shown over the gameplay with the dark screen behind it. Deactivate only hides it; its
/// close button hides it and tells the listeners through OnClose.
/// </summary>
public class InGameMenuBase : MonoBehaviour
{
    public delegate void MenuClosed(InGameMenuBase menu);
    public event InGameMenuBase.MenuClosed OnClose;

    public GameObject myGameObject;
    public ColorButton closeButton;

    // Start runs when the menu is first shown, since the scene starts with it hidden.
    protected virtual void Start()
    {
        closeButton.OnPressed += closeButton_OnPressed;
    }

    void closeButton_OnPressed(ColorButton button)
    {
        Deactivate();
        if (OnClose != null)
            OnClose(this);
    }

    public virtual void Activate()
    {
        UIManager.Instance.backMenuBlackScreen.enabled = true;
        myGameObject.SetActive(true);
    }

    public void Deactivate()
    {
        UIManager.Instance.backMenuBlackScreen.enabled = false;
        myGameObject.SetActive(false);
    }
}
