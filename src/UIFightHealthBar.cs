using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One fighter's health bar on the fight canvas: a 0..1 slider filled by the share of the full
/// health (100, as a fighter is healed to at most 100).
/// </summary>
public class UIFightHealthBar : MonoBehaviour
{
    [SerializeField]
    private Slider m_slider;
    [SerializeField]
    private float m_maxHealth = 100f;

    public void SetHealth(float health)
    {
        m_slider.value = health / m_maxHealth;
    }
}
