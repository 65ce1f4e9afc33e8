/*
 * Exposes a static instance that plays named camera clips forwards or in reverse and applies
 * orbit-camera settings. If the Animation is idle, the clip is set up and played directly.
 * Otherwise the clip is cross-faded in immediately, and the direction is set on the queued state
 * that the cross-fade returns.
 */
using UnityEngine;

public class CameraControllerOld : MonoBehaviour
{
    public static CameraControllerOld runtime;

    private void Awake()
    {
        // The last instance to wake replaces any earlier one.
        runtime = this;
    }

    public void PlayCameraAnimation(GameObject cam, string animName, bool forward, float crossFadeTime = 0.5f)
    {
        Animation camAnim = cam.GetComponent<Animation>();
        if (!camAnim.isPlaying)
        {
            if (forward == true)
            {
                camAnim[animName].speed = 1f;
                camAnim[animName].time = 0f;
            }
            else
            {
                camAnim[animName].speed = -1f;
                // Reverse play starts at the clip's end and runs back to 0. A 2-second clip starts
                // at time 2 with speed -1.
                camAnim[animName].time = camAnim[animName].length;
            }
            camAnim.Play(animName);
        }
        else
        {
            // CrossFadeQueued returns its own state for the queued clip, so speed and time must be
            // set on that state, not on camAnim[animName].
            AnimationState crossAnimState = camAnim.CrossFadeQueued(animName, crossFadeTime, QueueMode.PlayNow);

            if (forward == true)
            {
                crossAnimState.speed = 1f;
                crossAnimState.time = 0f;
            }
            else
            {
                crossAnimState.speed = -1f;
                crossAnimState.time = camAnim[animName].length;
            }
        }
    }

    public void SetNewCameraKGFSetting(KGFOrbitCam cam, KGFOrbitCamSettings newSetting)
    {
        Debug.Log("SET " + newSetting.gameObject.name);
        newSetting.Apply();
    }

    void Update()
    {
    }
}
