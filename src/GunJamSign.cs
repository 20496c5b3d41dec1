/*
 * Counts taps on a sign that follows a jammed hero in the UI camera's space, growing its fill by
 * one share per tap; on the last tap it hides and tells the hero. Activate must set the hero
 * before the sign shows, since Update reads that hero every frame.
 */
using UnityEngine;

/// <summary>
/// Shown over a hero whose gun jammed: tapping it tapsToUnjam times unjams the gun.
/// </summary>
public class GunJamSign : MonoBehaviour
{
    public GameObject myGameObject;
    public Transform myTransform;
    public BoxCollider2D myCollider;
    public Transform fillTransform;
    public int tapsToUnjam;

    private Hero hero;
    private int taps;

    void Start()
    {
        UIManager.Instance.touchAgent.RegisterColliderHandler(myCollider, Touched);
        Deactivate();
    }

    public void Activate(Hero hero)
    {
        this.hero = hero;
        taps = 0;
        fillTransform.localScale = new Vector3(0, 1, 1);
        // Placing it before showing keeps the first frame from drawing it at its old spot.
        Update();
        myGameObject.SetActive(true);
    }

    public void Deactivate()
    {
        myGameObject.SetActive(false);
    }

    void Touched(ref TouchAgent.FingerTracker f, TouchAgent.ColliderTouchEvent e)
    {
        if (e != TouchAgent.ColliderTouchEvent.Touched)
            return;
        GameplayController.Instance.SomethingTouched();
        taps++;
        // The float cast keeps the share fractional: with tapsToUnjam 4, three taps give 0.75.
        fillTransform.localScale = new Vector3((float)taps / tapsToUnjam, 1, 1);
        if (taps >= tapsToUnjam)
        {
            Deactivate();
            hero.GunJamSignFinished();
        }
    }

    void Update()
    {
        Vector3 position = UIManager.Instance.GetPositionInUICamera(hero.myTransform.position + UIManager.Instance.gunJamSignOffsets[UIManager.GetHeroIndex(hero)]);
        myTransform.localPosition = new Vector3(position.x, position.y, myTransform.localPosition.z);
    }
}
