/*
 * Plays a fixed, timed intro sequence when the scene starts and then loads the gameplay scene.
 * Start launches one coroutine that alternates waits with Animator bool flags, camera GameObject
 * toggles and background toggles, so each step depends on the wait before it. Text cards follow an
 * animIN then animOUT pattern. The background object is hidden while each camera animation plays
 * and shown again before the next card. The waits add up to 56.2 seconds before the scene load.
 */
using UnityEngine;
using System.Collections;
using Invector.CharacterController;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;

public class Cutscene : MonoBehaviour

{
// Character 
public GameObject sleepCharacter;
public GameObject barsCharacter;
public GameObject background;

// Character Animator
public Animator sleepCharAnim;
public Animator barsCharAnim;

// Sound
public AudioMixerSnapshot snapshotSilent;
public AudioMixerSnapshot snapShotNormal;

// Text Animator
public Animator textAAnim;
public Animator textBAnim;
public Animator textCAnim;
public Animator textDAnim;
public Animator backgroundAnim;

// CameraAnim
public GameObject topDownCam;
public GameObject wakeUpCam;
public GameObject outsideCam;
public GameObject outsideCamClose;
public GameObject breakOutCam;
public GameObject barsFallCam;

public Animator backgroundFadeAnim;

public Animator topDownCamAnim;
public Animator wakeUpCamAnim;
public Animator outsideCamAnim;
public Animator breakOutCamAnim;

private void Start()
    {

        // The coroutine runs on this MonoBehaviour, so disabling or destroying this object stops
        // the sequence partway through.
        StartCoroutine(StartCutscene());

    }

 IEnumerator StartCutscene()

    {
      
        yield return new WaitForSeconds(5f);
        textAAnim.SetBool("animIN", true);

        yield return new WaitForSeconds(5f);
        textAAnim.SetBool("animOUT", true);

        

        yield return new WaitForSeconds(2f);
        topDownCam.SetActive(true);
        topDownCamAnim.SetBool("animStart", true);
        // The background stays hidden for the 5 s that the top-down camera animates, then comes
        // back before text B.
        background.SetActive(false);

        yield return new WaitForSeconds(5f);
        background.SetActive(true);
        
        yield return new WaitForSeconds(1f);
        textBAnim.SetBool("animIN", true);

        // The top-down camera is turned off and the wake-up camera on in the same frame, so no
        // frame has both cameras active or neither.
        topDownCam.SetActive(false);
        wakeUpCam.SetActive(true);

        

        yield return new WaitForSeconds(5f);
        textBAnim.SetBool("animOUT", true);
        yield return new WaitForSeconds(1f);

        wakeUpCamAnim.SetBool("animStart", true);

        background.SetActive(false);

        yield return new WaitForSeconds(2f);
        // The wake-up animation starts 2 s after the wake-up camera starts moving and the
        // background is hidden.
        sleepCharAnim.SetBool("wakeUp", true);

        yield return new WaitForSeconds(3f);
        background.SetActive(true);

        yield return new WaitForSeconds(1f);
        textCAnim.SetBool("animIN", true);
        wakeUpCam.SetActive(false);
        outsideCam.SetActive(true);
       
        
        
        yield return new WaitForSeconds(5f);
        textCAnim.SetBool("animOUT", true);
        
        yield return new WaitForSeconds(1f);
        outsideCamAnim.SetBool("animStart", true);
        background.SetActive(false);

        yield return new WaitForSeconds(5f);
        background.SetActive(true);

        yield return new WaitForSeconds(1f);
        textDAnim.SetBool("animIN", true);
        
        yield return new WaitForSeconds(5f);

        // The sleeping character is swapped for the bars character in the same frame as the cut to
        // the break-out camera, so the swap happens on the cut.
        sleepCharacter.SetActive(false);
        barsCharacter.SetActive(true);
        outsideCam.SetActive(false);
        breakOutCam.SetActive(true);

        textDAnim.SetBool("animOUT", true);

        yield return new WaitForSeconds(1f);
        breakOutCamAnim.SetBool("animStart", true);
        background.SetActive(false);
        // With this 0.2 s gap, the break-out camera move begins just before the bars character's
        // break-out animation.
        yield return new WaitForSeconds(0.2f);
        barsCharAnim.SetBool("breakOut", true);

        yield return new WaitForSeconds(4f);
        backgroundFadeAnim.SetBool("animIN", true);
        // TransitionTo does not block, so the 3 s audio fade to silence runs alongside the fade
        // animation, and the 4 s wait lets both finish before the scene is replaced.
        snapshotSilent.TransitionTo(3f);

        yield return new WaitForSeconds(4f);
        // Loading by name needs this scene in the build list, and loading it replaces the current
        // scene, which ends this object and its coroutine.
        SceneManager.LoadScene("001_prison_gameplay");

    }

}
