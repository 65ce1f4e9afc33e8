using UnityEngine;

/// <summary>
/// Small math helpers for smoothing values frame by frame.
/// </summary>
public static class H_math
{
    /// <summary>
    /// Moves value toward target by this frame's step: a constant part (linearSpeed per second)
    /// plus a part proportional to the remaining distance (proportionalSpeed per second), never
    /// overshooting the target.
    /// </summary>
    public static void Flow(ref float value, float target, float linearSpeed, float proportionalSpeed)
    {
        float diff = target - value;
        float step = (linearSpeed + Mathf.Abs(diff) * proportionalSpeed) * Time.deltaTime;
        if (Mathf.Abs(diff) <= step)
        {
            value = target;
        }
        else
        {
            value += Mathf.Sign(diff) * step;
        }
    }
}
