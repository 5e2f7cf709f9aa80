/*
 * Runs a two-bubble conversation inside this trigger and, at its end, starts an animation, plays a
 * sound and hides a chosen object. LateUpdate moves one step on each press of E or joystick button
 * 2, through three states of (isInConversation, lastMessage). (false,false) shows bubble one and
 * locks input, (true,false) swaps to bubble two, and (true,true) hides both, unlocks input and
 * runs the ending. The object stays active afterwards, so the state goes back to (false,false) and
 * the conversation can be started again.
 */
using UnityEngine;
using System.Collections;
using Invector.CharacterController;

public class conversationAnimStarter : MonoBehaviour
{
    public GameObject player;
    public vThirdPersonInput vController;

    public Animator anim;
    public GameObject toDeactivateAfterConversation;

    public GameObject conversation1;
    public GameObject conversation2;

    public bool isInRange;
    public bool isInConversation;
    public bool lastMessage;

    public GameObject convoUI;
    public AudioSource audioSource;
    public AudioClip audioClip;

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
            // Leaving clears only isInRange, so returning resumes from the same step with input
            // still in whatever lock state it had.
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

                convoUI.SetActive(false);
                // Each branch returns after acting, so one key press advances only one step;
                // otherwise the same frame's GetKeyDown would also pass the next branch's check.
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
                // The chosen object is hidden at once when the conversation ends.
                toDeactivateAfterConversation.SetActive(false);

                anim.SetBool("animationStart", true);
                // PlayOneShot lets the clip overlap anything already playing on this source, so
                // repeated endings stack sounds.
                audioSource.PlayOneShot(audioClip);

                // The prompt UI, hidden when the conversation began, is shown again because this
                // trigger stays usable.
                convoUI.SetActive(true);

            }
        }
    }

    IEnumerator DeactivateAfterTime()
    {
        yield return new WaitForSeconds(2f);
        toDeactivateAfterConversation.SetActive(false);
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
