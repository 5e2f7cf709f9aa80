/*
 * Runs a two-bubble conversation when the player is inside this trigger and presses E or joystick
 * button 2. The first press shows bubble one, hides the prompt UI and locks the character's input.
 * The second press swaps to bubble two, and the third hides both, unlocks input and deactivates
 * this object. Trigger enter and exit keep isInRange current, while isInConversation and
 * lastMessage together mark the step: (false,false), (true,false), then (true,true).
 */
using UnityEngine;
using Invector.CharacterController;

public class conversationStarter : MonoBehaviour
{
    public GameObject player;
    public vThirdPersonInput vController;

   
    public GameObject conversation1;
    public GameObject conversation2;

    public bool isInRange;
    public bool isInConversation;
    public bool lastMessage;

    public GameObject convoUI;

    private void Start()
    {
        isInRange = false;
        isInConversation = false;
        lastMessage = false;
        conversation1.GetComponent<Animator>().SetBool("BubbleIsActive", false);
        conversation2.GetComponent<Animator>().SetBool("BubbleIsActive", false);

    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            isInRange = true;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            // Leaving clears only isInRange, so the step and the input lock are kept, and the next
            // press after returning continues from the same step.
            isInRange = false;
        }
    }

    void LateUpdate()
    {
        if(isInRange == true && isInConversation == false && lastMessage == false)
        {
            if(Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.JoystickButton2))
            {
                conversation1.GetComponent<Animator>().SetBool("BubbleIsActive", true);
                Lock();
                Debug.Log("start conversation");
                isInConversation = true;

                convoUI.SetActive(false);
                // Returning ends this frame's handling, since GetKeyDown stays true for the whole
                // frame and would otherwise also pass the next branch's check and skip bubble one.
                return;
            }
        }


        if (isInRange == true && isInConversation == true && lastMessage == false)
        {
            if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.JoystickButton2))
            {
                conversation1.GetComponent<Animator>().SetBool("BubbleIsActive", false);
                conversation2.GetComponent<Animator>().SetBool("BubbleIsActive", true);
                isInConversation = true;
                Debug.Log("continued conversation");

                lastMessage = true;
                // This return likewise stops the closing branch from using the same press.
                return;
            }
        }

        if (isInRange == true && isInConversation == true && lastMessage == true)
        {
            if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.JoystickButton2))
            {
                conversation1.GetComponent<Animator>().SetBool("BubbleIsActive", false);
                conversation2.GetComponent<Animator>().SetBool("BubbleIsActive", false);
                isInConversation = false;
                Debug.Log("ended conversation");

                lastMessage = false;
                Unlock();
                // Deactivating makes the conversation one-shot, and the prompt UI hidden at the
                // start stays hidden.
                gameObject.SetActive(false);

            }
        }
    }


    public void Lock()
    {
        vController.LockInput(true);
    }

    public void Unlock()
    {
        vController.LockInput(false);
    }

}
