using UnityEngine;

/// <summary>
/// The controls of the correction popup that TuningCorrection.OpenTunCorr builds for one enemy AI
/// parameter: a toggle a correction rule, the abs/offset toggles and the sliders of the
/// parameter's random, rule and limit settings.
/// </summary>
public class TunCorElement : MonoBehaviour
{
    /// <summary>
    /// The toggle that opened the popup.
    /// </summary>
    public UIToggle showTog;

    public UIToggle reverseCorrection;
    public UIToggle bfRatingCorrection;
    public UIToggle bfHistoryCorrection;
    public UIToggle profileLifeCorrection;
    public UIToggle analyzeCorrection;
    public UIToggle enemyLifeLimitCorrection;
    public UIToggle profileAttackFreqCorrection;
    public UIToggle profileBlockTimeCorrection;
    public UIToggle profileSameAttackCorrection;
    public UIToggle profileSameTypeSuccessfullAttackCorrection;

    public UIToggle absToggle;
    public UIToggle offsetToggle;

    public UISlider randomSource;
    public UISlider randomLimit;
    public UISlider randomActual;
    public UISlider rules_k;
    public UISlider minLimit;
    public UISlider maxLimit;
    public UISlider localOffset;
    public UISlider rule7_localOffset;
}
