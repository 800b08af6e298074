/*
 * Shakes the camera about its resting local position: ShakeCamera sets radius, duration and decay,
 * and each Update jumps to a random point within that radius until the duration runs out, then
 * snaps back.
 */
using UnityEngine;

/// <summary>
/// Sits on the camera under the CameraController's object, so shaking and following don't fight.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public static CameraShake instance;

    private Vector3 originalPosition;
    private float shakeAmount;
    private float shakeDuration;
    private float decreaseFactor;

    private void Awake()
    {
        instance = this;
        originalPosition = transform.localPosition;
    }

    private void Update()
    {
        if (shakeDuration > 0)
        {
            transform.localPosition = originalPosition + Random.insideUnitSphere * shakeAmount;
            // Duration falls by decay times scaled frame time, so a duration of 0.5 with decay 2
            // lasts 0.25 s.
            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shakeDuration = 0;
            transform.localPosition = originalPosition;
        }
    }

    public void ShakeCamera(float amount, float duration, float decrease)
    {
        shakeAmount = amount;
        shakeDuration = duration;
        decreaseFactor = decrease;
    }
}
