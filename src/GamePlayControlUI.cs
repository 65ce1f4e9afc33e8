/*
 * Initialization only writes a line to the gameplay controller's log.
 */
using UnityEngine;

public class GamePlayControlUI : MonoBehaviour
{
    public void Init()
    {
        GameplayController.runtime.Log("GP control UI initialize");
    }
}
