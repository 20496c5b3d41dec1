using UnityEngine;

/// <summary>
/// A hero's health from 1 (full) to 0 (injured), shown for a moment whenever it changes.
/// </summary>
public class HealthBar : MonoBehaviour
{
    public Hero hero;
    public GameObject barGameObject;
    public Transform fillTransform;
    public float showDuration;

    private float lost;
    private float healthK = 1;
    private float hideTime;

    public float Value
    {
        get { return Mathf.Clamp01(1 - lost / (hero.health * healthK)); }
    }

    public void TakeDamage(float damage)
    {
        lost += damage;
        ShowHealthBar();
    }

    public void SetFullHealth()
    {
        lost = 0;
        ShowHealthBar();
    }

    /// <summary>
    /// The hero stands value times his health, e.g. 1.3 with the extra protection offer.
    /// </summary>
    public void SetHealthValue(float value)
    {
        healthK = value;
    }

    public void ShowHealthBar()
    {
        fillTransform.localScale = new Vector3(Value, 1, 1);
        barGameObject.SetActive(true);
        hideTime = Time.time + showDuration;
    }

    void Update()
    {
        if (barGameObject.activeSelf && Time.time >= hideTime)
            barGameObject.SetActive(false);
    }
}
