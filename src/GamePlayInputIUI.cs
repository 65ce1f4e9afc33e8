/*
 * Reports itself usable when the block button and touch panel are assigned. Init logs and
 * publishes three gesture components from this same GameObject into their static runtime fields.
 */
using UnityEngine;

public class GamePlayInputIUI : MonoBehaviour
{
    //links
    public GameObject blockButton;
    public GameObject touchPanel;
    public GameObject exitPauseButton;

    public bool isModuleOK
    {
        get
        {
            return
                blockButton != null
                && touchPanel != null;
        }
    }

    public void Init()
    {
        GameplayController.runtime.Log("GP input UI initialize");
        // Each GetComponent reads this GameObject, so the gesture components have to be attached
        // here for the runtime fields to be set.
        InGameEDITGestureSystem.runtime = GetComponent<InGameEDITGestureSystem>();
        GestureSystemMultitouch.runtime = GetComponent<GestureSystemMultitouch>();
        GestureInterface.runtime = GetComponent<GestureInterface>();
    }
}
