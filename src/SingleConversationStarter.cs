/*
 * Shows one speech bubble when the player is inside this trigger and presses E or joystick button
 * 2, and it locks the character's input while the bubble shows. A second press hides the bubble,
 * unlocks input and deactivates this object, so the conversation runs once. Trigger callbacks keep
 * isInRange current. LateUpdate checks each key press against isInConversation and lastMessage,
 * which this class always sets and clears together.
 */
using UnityEngine;
using Invector.CharacterController;

public class SingleConversationStarter : MonoBehaviour
{
    public GameObject player;
    public vThirdPersonInput vController;


    public GameObject conversation1;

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
            // Leaving clears only isInRange, so the conversation flags and the input lock stay as
            // they are until the player returns and presses again.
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
                lastMessage = true;

                convoUI.SetActive(false);
                // GetKeyDown stays true for the whole frame, so without this return the closing
                // branch below would see the same press and close the bubble at once.
                return;
            }
        }

        if (isInRange == true && isInConversation == true && lastMessage == true)
        {
            if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.JoystickButton2))
            {
                conversation1.GetComponent<Animator>().SetBool("BubbleIsActive", false);
                isInConversation = false;
                Debug.Log("ended conversation");
                
                lastMessage = false;
              
                Unlock();
                // Deactivating stops LateUpdate and the trigger callbacks, and the prompt UI
                // hidden at the start stays hidden.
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
