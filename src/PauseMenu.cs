/*
 * Start ties each button to the action at the same index. Activate shows the panel and turns the
 * buttons back on, while Deactivate only hides the panel and leaves the colliders as they are.
 */
using UnityEngine;

/// <summary>
/// The menu over a paused level; each button reports its action through OnMenuDone.
/// </summary>
public class PauseMenu : MonoBehaviour
{
    public delegate void menuDone(MenuAction action);
    public event PauseMenu.menuDone OnMenuDone;

    public GameObject panel;
    public ColorButton[] buttons;
    public MenuAction[] actions;

    void Start()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            // Copied per pass because a C# for loop shares one i across passes, so every delegate
            // capturing i would read its final value.
            MenuAction action = actions[i];
            buttons[i].OnPressed += delegate(ColorButton button)
            {
                if (OnMenuDone != null)
                    OnMenuDone(action);
            };
        }
    }

    public void Activate()
    {
        panel.SetActive(true);
        EnableButtons();
    }

    public void Deactivate()
    {
        panel.SetActive(false);
    }

    public void DisableButtons()
    {
        SetButtonsEnable(false);
    }

    public void EnableButtons()
    {
        SetButtonsEnable(true);
    }

    void SetButtonsEnable(bool enable)
    {
        for (int i = 0; i < buttons.Length; i++)
            buttons[i].myCollider.enabled = enable;
    }
}
