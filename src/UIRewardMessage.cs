using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a reward with its message text and the silver, gold and medals it gave. The callback runs
/// when the player closes the message.
/// </summary>
public class UIRewardMessage : UIModalMessage
{
    [SerializeField]
    private Text m_messageLabel;
    [SerializeField]
    private Text m_silverLabel;
    [SerializeField]
    private Text m_goldLabel;
    [SerializeField]
    private Text m_medalsLabel;

    private Action m_onClosed;

    public void Init(string message, int silver, int gold, int medals, Action onClosed)
    {
        m_messageLabel.text = message;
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
