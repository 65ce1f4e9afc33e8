/*
 * Shakes the attached transform with a decaying random wobble. The state is static, so ShakeOnce,
 * StopShaking, Pause and SetSpeed can be called without a reference, and every instance follows
 * the same shake. Each LateUpdate while shaking, the strength falls off, new random rates are
 * drawn periodically, and the accumulated offsets are passed through H_math.Flow. Only the change
 * in offsets since the last frame is added to the transform. While not shaking, the transform
 * eases back to local zero.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    static bool isShaking = true;
    public float ShakingAmplitudeRand = 10f;
    public float ShakingFrequencyRand = 0.3f;
    static float shakeTime;
    static float curShakeTime;
    static float shakeFreq;
    static float ShakingFalloffSpeed;
    static float CamShk = 0;
    private static float _speed = 1.0f;
    static float CamShkCnt = 0f;

    private float returnPosSpeed = 3.0f;
    private float returnRotSpeed = 5.0f;
    static float randYkeep = 0, randXkeep = 0, randZkeep = 0;

    static float YrotOfs;
    static float XrotOfs;
    static float ZrotOfs;


    public static void ShakeOnce(float power, float frequency, float time)
    {
        // The request is dropped unless both effect settings are on.
        if (EffectsController.config.isEffectsEnabled && EffectsController.config.is3DEffectsEnabled)
        {
            CamShk = power * 3;
            shakeFreq = frequency;
            shakeTime = time;
            curShakeTime = 0f;

            // Makes strength fall linearly to zero over time seconds. Power 1 with time 0.5 gives
            // CamShk 3 and a falloff of 6 per second. A time of 0 makes the speed infinite, so the
            // shake ends on the first frame.
            ShakingFalloffSpeed = CamShk / time;
            isShaking = true;
        }
    }

    public static void StopShaking()
    {
        CamShk = 0;
        curShakeTime = shakeTime;
        isShaking = false;
    }

    public static void Pause(bool pause)
    {
        // Pausing only clears isShaking, so CamShk is kept and the transform eases home until
        // unpaused.
        isShaking = !pause;
    }

    public static void SetSpeed(float speed)
    {
        _speed = speed;
    }

    void LateUpdate()
    {
        if (isShaking)
        {
            // Record how much did the current rot differ from prev-frame for subtraction.
            var oldXrotOfs = XrotOfs;
            var oldYrotOfs = YrotOfs;
            var oldZrotOfs = ZrotOfs;

            // The strength from before this frame's decay scales the new random rates.
            var camShk = CamShk;

            if (camShk > 0)
            {
                float deltaTime = Time.deltaTime * _speed;

                curShakeTime += deltaTime;
                if (CamShk > 0)
                {
                    CamShk -= ShakingFalloffSpeed * deltaTime;
                    if (CamShk < 0)
                        CamShk = 0;
                    if (curShakeTime >= shakeTime)
                        CamShk = 0;
                }
                // The counter drops 8 per scaled second, so with shakeFreq 0.3 new rates are drawn
                // about every 0.0375 seconds.
                CamShkCnt -= 8 * deltaTime;
                if (CamShkCnt < 0)
                {
                    CamShkCnt = shakeFreq;
                    // Each rate is in ±ShakingAmplitudeRand × strength × 0.3. With amplitude 10
                    // and strength 3, that is up to ±9 degrees per second.
                    randYkeep = Random.Range(-ShakingAmplitudeRand, ShakingAmplitudeRand) * camShk * 0.3f;
                    randXkeep = Random.Range(-ShakingAmplitudeRand, ShakingAmplitudeRand) * camShk * 0.3f;
                    randZkeep = Random.Range(-ShakingAmplitudeRand, ShakingAmplitudeRand) * camShk * 0.3f;
                }

                XrotOfs += randXkeep * deltaTime;
                YrotOfs += randYkeep * deltaTime;
                ZrotOfs += randZkeep * deltaTime;
            }
            H_math.Flow(ref XrotOfs, 0, 4, 5);
            H_math.Flow(ref YrotOfs, 0, 4, 5);
            H_math.Flow(ref ZrotOfs, 0, 4, 5);

            // Subtracting the new offsets from the old ones turns them into this frame's
            // increments, so other motion of the camera is left in place.
            oldXrotOfs = oldXrotOfs - XrotOfs;
            oldYrotOfs = oldYrotOfs - YrotOfs;
            oldZrotOfs = oldZrotOfs - ZrotOfs;

            // The Y offset moves local x and the X offset moves local y, each at 0.01 units per
            // degree.
            gameObject.transform.localPosition += new Vector3(oldYrotOfs * 0.01f, oldXrotOfs * 0.01f, oldZrotOfs * 0.01f);

            var e = gameObject.transform.localRotation.eulerAngles;
            gameObject.transform.localRotation = Quaternion.Euler(e.x + oldXrotOfs, e.y + oldYrotOfs, e.z + oldZrotOfs);
        }
        else
        {
            if (transform.localPosition != Vector3.zero)
            {
                // Uses unscaled Time.deltaTime, so SetSpeed does not affect the return.
                transform.localPosition = Vector3.Lerp(transform.localPosition, Vector3.zero, Time.deltaTime *
                    returnPosSpeed);
            }
            if (transform.localEulerAngles != Vector3.zero)
            {
                transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.identity,
                    Time.deltaTime * returnRotSpeed);
            }

        }
    }
}
