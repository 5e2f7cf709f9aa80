/*
 * When a Player-tagged collider enters, it locks the character's input, runs a timed credits
 * sequence and then loads the main menu. The coroutine fades audio to the silent snapshot over 20
 * s while title cards animate in and out through animIN and animOUT flags. Cards shown together
 * are staggered by 0.25 s, and groups are separated by 2 s gaps. The waits add up to 46.5 seconds
 * before the load.
 */
using UnityEngine;
using System.Collections;
using Invector.CharacterController;
using UnityEngine.SceneManagement;

using UnityEngine.Audio;

public class credits : MonoBehaviour
{
    public GameObject player;
    public vThirdPersonInput vController;

    public Animator aGameByAnim;
    public Animator cydezaGarrotoAnim;
    public Animator madeForAnim;
    public Animator thisGameWouldAnim;
    public Animator assetListAnim;
    public Animator specialThanksAnim;
    public Animator slackChannelAnim;
    public Animator communityAnim;
    public Animator thankYouAnim;
    public Animator fade;

    public AudioMixerSnapshot silent;
    public AudioMixerSnapshot normal;

  
    private void Start()
    {

    }

    void OnTriggerEnter (Collider col)
    {
        
        // Each entry by a Player-tagged collider starts another copy of the coroutine alongside
        // any copy already running.
        if (col.gameObject.tag == "Player")
        {
            Lock();
            StartCoroutine(CreditsAndFadeToMenu());
            
        }
    }

    IEnumerator CreditsAndFadeToMenu()
    {
        // The fade runs alongside the cards and reaches silence at 20 s, during the third group,
        // which starts at 14.25 s and leaves at 22 s.
        silent.TransitionTo(20f);

        aGameByAnim.SetBool("animIN", true);
        yield return new WaitForSeconds(0.25f);
        cydezaGarrotoAnim.SetBool("animIN", true);
        yield return new WaitForSeconds(5f);

        aGameByAnim.SetBool("animOUT", true);
        cydezaGarrotoAnim.SetBool("animOUT", true);
        yield return new WaitForSeconds(2f);

        madeForAnim.SetBool("animIN", true);
        yield return new WaitForSeconds(5f);

        madeForAnim.SetBool("animOUT", true);
        yield return new WaitForSeconds(2f);

        thisGameWouldAnim.SetBool("animIN", true);
        yield return new WaitForSeconds(0.25f);
        assetListAnim.SetBool("animIN", true);
        yield return new WaitForSeconds(7.5f);

        thisGameWouldAnim.SetBool("animOUT", true);
        assetListAnim.SetBool("animOUT", true);
        yield return new WaitForSeconds(2f);

        specialThanksAnim.SetBool("animIN", true);
        yield return new WaitForSeconds(0.25f);
        slackChannelAnim.SetBool("animIN", true);
        yield return new WaitForSeconds(0.25f);
        communityAnim.SetBool("animIN", true);
        yield return new WaitForSeconds(5f);

        specialThanksAnim.SetBool("animOUT", true);
        slackChannelAnim.SetBool("animOUT", true);
        communityAnim.SetBool("animOUT", true);
        yield return new WaitForSeconds(2f);

        thankYouAnim.SetBool("animIN", true);
        yield return new WaitForSeconds(10f);

        thankYouAnim.SetBool("animOUT", true);
        yield return new WaitForSeconds(1f);

        fade.SetBool("Fade", true);

        // Writes 0 under the ResetPosition key, and PlayerPrefs keeps that value into the menu
        // scene.
        PlayerPrefs.SetInt("ResetPosition", 0);
        yield return new WaitForSeconds(4f);
        // Input is not unlocked here, because loading the menu replaces this scene and its
        // character.
        SceneManager.LoadScene("000_mainMenu");
    }

    public void Lock()
    {
        vController.LockInput(true);
    }


}
