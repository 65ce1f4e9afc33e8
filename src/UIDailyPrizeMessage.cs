using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the daily prize: the silver, gold and medals given. The callback runs when the player
/// closes the message.
/// </summary>
public class UIDailyPrizeMessage : UIModalMessage
{
    [SerializeField]
    private Text m_silverLabel;
    [SerializeField]
    private Text m_goldLabel;
    [SerializeField]
    private Text m_medalsLabel;

    private Action m_onClosed;

    public void Init(int silver, int gold, int medals, Action onClosed)
    {
        m_silverLabel.text = silver.ToString();
        m_goldLabel.text = gold.ToString();
        m_medalsLabel.text = medals.ToString();
        m_onClosed = onClosed;
    }

    public override void OnCloseButtonClick()
    {
        base.OnCloseButtonClick();
        m_onClosed.SafeInvoke();
    }
}
