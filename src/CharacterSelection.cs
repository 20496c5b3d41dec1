/*
 * Drives a hero picker. At start each button is marked unlocked or locked through its tag. On
 * press, a locked hero plays its face animation, while an unlocked hero is highlighted: its button
 * is shifted and enlarged and OnCharacterSwitched is raised with the new index. characterIndex
 * holds the highlighted hero and is the state shared by the press path and ShowCharacter.
 */
using SytaVel;
using UnityEngine;

public class CharacterSelection : MonoBehaviour
{
    public GameObject myGameObject;
    public ColorButton[] characrerButtons;
    public Transform[] buttonsTransform;
    public SpriteRenderer[] sprites;
    public SpriteRenderer[] faces;
    public Animator[] faceAnimators;
    public Color normalColor;
    public Color selectedColor;

    /// <summary>
    /// Both X values are read once in Start from the button at characterIndex. ShowCharacter
    /// returns every deselected button to this same X and puts the selected one 7 units left of it.
    /// </summary>
    float characterDefaultX;
    float characterSelectedX;

    int characterIndex;

    public event characterSwitched OnCharacterSwitched;

    public int CurrentCharacterIndex
    {
        get
        {
            return characterIndex;
        }
    }

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < characrerButtons.Length; i++)
        {
            if (Informations.Instance.IsHeroUnlocked(i))
            {
                if (i > 0)
                {
                    faceAnimators[i - 1].enabled = false;
                }

                faces[i].color = Color.white;

                // Tags carry the lock state: unlocked heroes keep their index and locked ones get
                // index + 10, which CharacterSelected tests against 10.
                characrerButtons[i].tag = i;
            }
            else
            {
                faceAnimators[i - 1].enabled = true;
                faces[i].color = Color.black;

                characrerButtons[i].tag = i + 10;
            }

            characrerButtons[i].OnPressed += CharacterSelected;
        }

        characterDefaultX = characrerButtons[characterIndex].transform.localPosition.x;
        characterSelectedX = characterDefaultX - 7;

        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].color = normalColor;
        }
    }

    void CharacterSelected(ColorButton button)
    {
        if (button.tag >= 10)
        {
            // Locked tag i + 10 maps back to face animator i - 1, the same offset Start uses. For
            // example, hero 2 has tag 12 and triggers faceAnimators[1].
            faceAnimators[button.tag - 11].SetTrigger("show");
        }
        else
        {
            ShowCharacter(button.tag);
        }
    }

    public void ShowCharacter(int charIndex)
    {
        // The previously highlighted button goes back to normal scale, default X, z 5 and
        // normalColor before the new one gets scale 1.2, z -3 and selectedColor.
        buttonsTransform[characterIndex].localScale = Vector3.one;
        buttonsTransform[characterIndex].localPosition = new Vector3(characterDefaultX, buttonsTransform[characterIndex].localPosition.y, 5);
        sprites[characterIndex].color = normalColor;

        characterIndex = charIndex;

        buttonsTransform[characterIndex].localScale = new Vector3(1.2f, 1.2f, 1.2f);
        buttonsTransform[characterIndex].localPosition = new Vector3(characterSelectedX, buttonsTransform[characterIndex].localPosition.y, -3);
        sprites[characterIndex].color = selectedColor;

        if (OnCharacterSwitched != null)
            OnCharacterSwitched(characterIndex);
    }

    public delegate void characterSwitched(int currentCharacterIndex);
}
