/*
 * Shows a text panel over the screen. It hides itself in Start, and Activate sets the label text
 * before showing the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockOverlay : MonoBehaviour {
    public GameObject myGameObject;
    public Text text;
	// Use this for initialization
	void Start () {
        Deactivate();
	}

    public void Activate(string text)
    {
        this.text.text = text;
        myGameObject.SetActive(true);
    }
    public void Deactivate()
    {
        myGameObject.SetActive(false);
    }
    
}
