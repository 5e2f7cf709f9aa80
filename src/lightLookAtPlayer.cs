/*
 * Points this object straight at the target's position every frame, with no smoothing.
 */
using UnityEngine;
using Invector.CharacterController;

public class lightLookAtPlayer : MonoBehaviour

{

    public Transform target;



    void Update()
    {
       transform.LookAt(target.transform.position);
    }
}
