using System;
using UnityEngine;

/// <summary>
/// Runs the level's day: the time goes from 0 to dayCycleLength seconds and starts again, the
/// object (the sun) turns a full circle in that time, and timeChanged hears every new time.
/// </summary>
public class DayNightController : MonoBehaviour
{
    public float dayCycleLength = 120f;
    public Action<float> timeChanged;

    private float m_currentTime;

    /// <summary>
    /// A slider's handler (UIProgressBar.current): the time of day is set to that part of the
    /// cycle, 0 to 1.
    /// </summary>
    public void SetTime()
    {
        m_currentTime = UIProgressBar.current.value * dayCycleLength;
    }

    void Update()
    {
        m_currentTime += Time.deltaTime;
        if (m_currentTime >= dayCycleLength)
        {
            m_currentTime -= dayCycleLength;
        }
        transform.localRotation = Quaternion.Euler(m_currentTime / dayCycleLength * 360f, 0f, 0f);
        if (timeChanged != null)
        {
            timeChanged(m_currentTime);
        }
    }
}
