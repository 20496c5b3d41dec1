/*
 * Scales the menu bar and places it at the top of the current scene's orthographic camera, pushes
 * its left and right groups outward on screens wider than 4:3, and wires the back and store
 * buttons to scene navigation.
 */
using UnityEngine;

public class MenuUI : MonoBehaviour
{

    public ColorButton backButton;
    public ColorButton storeButton;
    public Transform myTransform;
    public Transform leftTransform;
    public Transform rightTransform;
    void Start()
    {
        // Scale is relative to an orthographic size of 100, so a size of 5 gives 0.05.
        float scale = SceneManager.Instance.CurrentScene.cam.orthographicSize/100;
        myTransform.localScale *= scale;
        // orthographicSize is half the view height, so the menu sits 80% of the way from the
        // camera centre to the top edge.
        float menuY = SceneManager.Instance.CurrentScene.cam.orthographicSize * 0.8f;

        myTransform.position = new Vector3(0,
            menuY + SceneManager.Instance.CurrentScene.cam.transform.position.y,
            myTransform.position.z);
         


        const float wantedAspect = 1280f / 960f;

        // Both widths are half-widths. With size 5 and a 16:9 aspect, width 8.89 minus wantedWidth
        // 6.67 gives 2.22 world units, which a resulting scale of 0.05 turns into 44.4 local units
        // per side.
        float wantedWidth = wantedAspect * SceneManager.Instance.CurrentScene.cam.orthographicSize;

        float width = SceneManager.Instance.CurrentScene.cam.aspect * SceneManager.Instance.CurrentScene.cam.orthographicSize;

        float delta = (width - wantedWidth) * (1 / myTransform.localScale.x);

        leftTransform.localPosition -= new Vector3(delta, 0);
        rightTransform.localPosition += new Vector3(delta, 0);
   
        backButton.OnPressed += backButton_OnPressed;
        storeButton.OnPressed += storeButton_OnPressed;
    }

    void storeButton_OnPressed(ColorButton button)
    {
        SceneManager.Instance.LoadStore();
    }

    void backButton_OnPressed(ColorButton button)
    {
        SceneManager.Instance.Back();
    }
}
