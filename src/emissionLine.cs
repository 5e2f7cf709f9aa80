/*
 * Tracks whether the player's collider is touching this object through physical collisions, not
 * triggers. When that contact ends, it stops the emission animation and closes doors A, B and C.
 */
using UnityEngine;
using Invector.CharacterController;


public class emissionLine : MonoBehaviour
{
    #region Public Paramter
    private Animator anim;
    public Animator emissionAnim;
    public Animator button;
    public Animator doorA;
    public Animator doorB;
    public Animator doorC;
    public bool isOnLine;


    #endregion

    void Start()
    {

    }

    void OnCollisionEnter(Collision col)
    {

        if(col.gameObject.tag == "Player")
        {

            isOnLine = true;
            Debug.Log("is on line");
        }
    }

    void OnCollisionExit(Collision col)
    {
        if(col.gameObject.tag == "Player")
        {
            isOnLine = false;
            Debug.Log("is not on line anymore");

            // Entering only sets isOnLine, so this exit is the one place in this class that
            // changes the animators.
            emissionAnim.SetBool("isEmitting", false);
            doorA.SetBool("isOpen", false);
            doorB.SetBool("isOpen", false);
            doorC.SetBool("isOpen", false);
        }
    } 

   
}
