/*
 * A test screen: one button stamps the press time into a text mesh, another starts the game, and
 * each frame shows the frame rate.
 */
using SytaVel;
using UnityEngine;

public class TestScene : MonoBehaviour
{
    public TextMesh text, fpsText;
    public TextMesh buttonLog;
    public ColorButton button;
    public ColorButton startGameButton;

    // Use this for initialization
    void Start()
    {
        button.OnPressed += button_OnPressed;

        startGameButton.OnPressed += startGameButton_OnPressed;
    }

    void startGameButton_OnPressed(ColorButton button)
    {
        SceneManager.LoadGame();
    }

    void button_OnPressed(ColorButton button)
    {
        text.text = "Hit at " + Time.time;
    }

    void Update()
    {
        // Based on a single frame, so 0.02 seconds shows as 50.0.
        float fps = 1f / Time.deltaTime;
        fpsText.text = fps.ToString("0.0");
    }
}
