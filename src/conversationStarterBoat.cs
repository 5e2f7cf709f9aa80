/*
 * Runs a two-bubble conversation that ends by starting the boat animation. Start clears both
 * bubbles and the boat's boatStarted flag. Presses of E or joystick button 2 then step through
 * (false,false), (true,false) and (true,true) of isInConversation and lastMessage. The third press
 * sets boatStarted, unlocks input, hides the prompt UI and deactivates this object, so the boat
 * can be started only once from here.
 */
using UnityEngine;
using Invector.CharacterController;

public class conversationStarterBoat : MonoBehaviour
{
    public GameObject player;
    public vThirdPersonInput vController;
    public GameObject conversation1;
    public GameObject conversation2;

    public bool isInRange;
    public bool isInConversation;
    public bool lastMessage;
    
    public Animator boatAnim;

    public GameObject convoUI;

    private void Start()
    {
        isInRange = false;
        isInConversation = false;
        lastMessage = false;
        conversation1.GetComponent<Animator>().SetBool("BubbleIsActive", false);
        conversation2.GetComponent<Animator>().SetBool("BubbleIsActive", false);

        boatAnim.SetBool("boatStarted", false);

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
            // Leaving clears only isInRange, so the step and the input lock are kept, and
            // returning continues from the same step.
            isInRange = false;
        }
    }

    void LateUpdate()
    {
        if (isInRange == true && isInConversation == false && lastMessage == false)
        {
            if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.JoystickButton2))
            {
                conversation1.GetComponent<Animator>().SetBool("BubbleIsActive", true);
                Lock();
                Debug.Log("start conversation");
                isInConversation = true;
                // Unlike the end of the conversation, this step leaves the prompt UI visible. The
                // return stops the next branch from reusing this frame's key press.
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
                // Returning here stops the final branch from using the same press and ending the
                // conversation in one frame.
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

                // The boat starts in the same frame that input is unlocked and this object is
                // deactivated.
                boatAnim.SetBool("boatStarted", true);

                lastMessage = false;
                Unlock();
                convoUI.SetActive(false);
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
