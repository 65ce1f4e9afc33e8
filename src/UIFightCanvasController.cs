using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fight's canvas: the two health bars and the countdown before a fight. instance is null
/// while no fight canvas is loaded.
/// </summary>
public class UIFightCanvasController : MonoBehaviour
{
    public static UIFightCanvasController instance;

    public UIFightHealthBars HealthBars;

    [SerializeField]
    private Text m_countDownLabel;
    [SerializeField]
    private int m_countDownSeconds = 3;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows 3, 2, 1 a second each on the countdown label, then hides it.
    /// </summary>
    public void StartCountDown()
    {
        StopAllCoroutines();
        StartCoroutine(CountDown());
    }

    private IEnumerator CountDown()
    {
        m_countDownLabel.gameObject.SetActive(true);
        for (int i = m_countDownSeconds; i > 0; i--)
        {
            m_countDownLabel.text = i.ToString();
            yield return new WaitForSeconds(1f);
        }
        m_countDownLabel.text = string.Empty;
        m_countDownLabel.gameObject.SetActive(false);
    }
}
