using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tells the player how much free money was received, with the icon of its currency.
/// </summary>
public class FreeMoneyReceivedMessage : UIModalMessage
{
    [SerializeField]
    private Text m_countLabel;
    [SerializeField]
    private GameObject m_silverIcon;
    [SerializeField]
    private GameObject m_goldIcon;

    public void Init(PriceType priceType, int count)
    {
        m_countLabel.text = count.ToString();
        m_silverIcon.SetActive(priceType == PriceType.Silver);
        m_goldIcon.SetActive(priceType == PriceType.Gold);
    }
}
