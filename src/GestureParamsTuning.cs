using UnityEngine;

/// <summary>
/// Panel of the fight tuning screen for the gesture parameters GameplayController keeps (easy
/// gestures, end of gesture, block detection). Every slider maps 0..1 straight onto its value
/// (seconds or fractions) and shows it on its NamedSlider label; endGestureTouchRadius, kept in
/// pixels, has no slider here.
/// </summary>
public class GestureParamsTuning : MonoBehaviour
{
    public UIToggle easyGesturesEnabled;
    public UISlider easyGesturesStartingTime;
    public UISlider endGestureTouchTime;
    public UISlider epsilonBlock;
    public UISlider timeToDetectBlock;
    public UISlider blockFollowPercent;

    /// <summary>
    /// Set while Init loads the controls, so that loading (a slider clamps to 0..1) writes nothing
    /// back.
    /// </summary>
    private bool m_IsLoading;

    /// <summary>
    /// Wires the controls to the running GameplayController and loads its current values into them.
    /// </summary>
    public void Init()
    {
        EventDelegate.Add(easyGesturesEnabled.onChange, SetEasyGesturesEnabled);
        EventDelegate.Add(easyGesturesStartingTime.onChange, SetEasyGesturesStartingTime);
        EventDelegate.Add(endGestureTouchTime.onChange, SetEndGestureTouchTime);
        EventDelegate.Add(epsilonBlock.onChange, SetEpsilonBlock);
        EventDelegate.Add(timeToDetectBlock.onChange, SetTimeToDetectBlock);
        EventDelegate.Add(blockFollowPercent.onChange, SetBlockFollowPercent);

        m_IsLoading = true;
        GameplayController gc = GameplayController.runtime;
        easyGesturesEnabled.value = gc.easyGesturesEnabled;
        LoadSlider(easyGesturesStartingTime, gc.easyGesturesStartingTime);
        LoadSlider(endGestureTouchTime, gc.endGestureTouchTime);
        LoadSlider(epsilonBlock, gc.epsilonBlock);
        LoadSlider(timeToDetectBlock, gc.timeToDetectBlock);
        LoadSlider(blockFollowPercent, gc.blockFollowPercent);
        m_IsLoading = false;
    }

    private void LoadSlider(UISlider slider, float value)
    {
        slider.value = value;
        slider.GetComponent<NamedSlider>().value_lbl.text = slider.value.ToString("F2");
    }

    private float SliderValue()
    {
        UIProgressBar.current.GetComponent<NamedSlider>().value_lbl.text = UIProgressBar.current.value.ToString("F2");
        return UIProgressBar.current.value;
    }

    private void SetEasyGesturesEnabled()
    {
        if (m_IsLoading)
            return;
        GameplayController.runtime.easyGesturesEnabled = UIToggle.current.value;
    }

    private void SetEasyGesturesStartingTime()
    {
        if (m_IsLoading)
            return;
        GameplayController.runtime.easyGesturesStartingTime = SliderValue();
    }

    private void SetEndGestureTouchTime()
    {
        if (m_IsLoading)
            return;
        GameplayController.runtime.endGestureTouchTime = SliderValue();
    }

    private void SetEpsilonBlock()
    {
        if (m_IsLoading)
            return;
        GameplayController.runtime.epsilonBlock = SliderValue();
    }

    private void SetTimeToDetectBlock()
    {
        if (m_IsLoading)
            return;
        GameplayController.runtime.timeToDetectBlock = SliderValue();
    }

    private void SetBlockFollowPercent()
    {
        if (m_IsLoading)
            return;
        GameplayController.runtime.blockFollowPercent = SliderValue();
    }
}
