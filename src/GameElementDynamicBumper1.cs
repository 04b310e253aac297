/*
 * Pulses a ConstantForce2D on and off. After a random start delay of up to startRandomWaitMax,
 * BumpStart applies bumpForce for duration seconds. BumpStop then clears the force and schedules
 * the next start after interval. isTriggered keeps the two steps alternating, so an extra call of
 * either one does nothing.
 */
using UnityEngine;

public class GameElementDynamicBumper1 : MonoBehaviour
{
    public float interval = 1f;
    public float duration = 1f;

    public bool isTriggered;
    public float startRandomWaitMax;

    public Vector2 bumpForce;
    public ConstantForce2D bumperConstantForce;

    private void Start()
    {
        CancelInvoke("BumpStart");
        // The random first delay keeps several bumpers from pulsing in step.
        Invoke("BumpStart", Random.Range(0f, startRandomWaitMax));
    }

    private void BumpStart()
    {
        if (!isTriggered)
        {
            isTriggered = true;
            bumperConstantForce.force = bumpForce;
            CancelInvoke("BumpStop");
            Invoke("BumpStop", duration);
        }
    }

    private void BumpStop()
    {
        if (isTriggered)
        {
            isTriggered = false;
            bumperConstantForce.force = Vector2.zero;
            CancelInvoke("BumpStart");
            Invoke("BumpStart", interval);
        }
    }
}
