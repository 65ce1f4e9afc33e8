using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs coroutines for code that is not a MonoBehaviour or whose object may go away meanwhile.
/// </summary>
public class CoroutineRunner : SingletonGameObject<CoroutineRunner>
{
    /// <summary>
    /// Calls action once, after the given seconds of game time.
    /// </summary>
    public void ExecuteAfterDelay(Action action, float delaySeconds)
    {
        StartCoroutine(ExecuteAfterDelayCoroutine(action, delaySeconds));
    }

    private IEnumerator ExecuteAfterDelayCoroutine(Action action, float delay)
    {
        yield return new WaitForSeconds(delay);
        action();
    }
}
