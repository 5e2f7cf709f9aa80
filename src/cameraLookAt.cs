/*
 * Turns this object toward target each frame with a smoothed blend.
 */
using UnityEngine;
using Invector.CharacterController;

public class cameraLookAt : MonoBehaviour
{
    public Transform target;
    public float degreesPerSecond;

    void Update()
    {
        Vector3 direction = (target.position- transform.position);
        Quaternion rotation = Quaternion.LookRotation(direction);
        // The blend factor is deltaTime × degreesPerSecond / 360; for example, 90 at 0.02 s moves
        // 0.005 of the remaining rotation per frame.
        transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * (degreesPerSecond / 360));
    }
}
