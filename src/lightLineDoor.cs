/*
 * Copies the isEmitting flag of the emission line's Animator onto this object's isOpen flag every
 * frame, so the door opens and closes with the emission.
 */
using UnityEngine;
using Invector.CharacterController;


public class lightLineDoor : MonoBehaviour
{
    #region Public Paramter
    public Animator emissionLine;
    private Animator anim;
    
    #endregion

    void Start()
    {
        // The Animator must be on this same GameObject.
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        if(emissionLine.GetBool("isEmitting") == true)
        {
            anim.SetBool("isOpen", true);
        }
        else
        {
            anim.SetBool("isOpen", false);
        }
    }
}
