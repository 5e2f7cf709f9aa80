/*
 * Acts as a pressure button. When a Player-tagged collider enters, StepOnButton sets the emission
 * animator's isEmitting flag and opens doors A, B and C. Leaving only releases the button's own
 * pressed animation; emission, the doors and buttonIsDown stay set, since nothing here clears
 * them.
 */
using UnityEngine;
using Invector.CharacterController;


public class lightLinePuzzle : MonoBehaviour
{
    #region Public Paramter
    private Animator anim;

    public GameObject lightLineEdge;
    public Animator doorA;
    public Animator doorB;
    public Animator doorC;
    public Animator emissionAnim;

    public bool buttonIsDown;

    #endregion

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void OnTriggerEnter (Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            StepOnButton();
        }
    }

    void OnTriggerExit (Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            anim.SetBool("isPressed", false);
        }
    }

    void Update ()
    {
        
    }

    void StepOnButton ()
    {
        anim.SetBool("isPressed", true);

        emissionAnim.SetBool("isEmitting", true);
        doorA.SetBool("isOpen", true);
        doorB.SetBool("isOpen", true);
        doorC.SetBool("isOpen", true);

        // buttonIsDown is set to true and never reset in this class.
        buttonIsDown = true;
    }
}
