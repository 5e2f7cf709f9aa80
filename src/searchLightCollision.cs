/*
 * When a Player-tagged collider enters the search light's trigger, it sets the assigned motor's
 * health to zero, shows the lookAtLight object and plays the hit sound once.
 */
using UnityEngine;
using Invector.CharacterController;


public class searchLightCollision : MonoBehaviour
{
    public GameObject player;
    public vThirdPersonMotor playerMotor;

    public GameObject lookAtLight;
    public AudioSource audioSource;
    public AudioClip hitAudio;

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            // Health is set straight to zero on the assigned motor, whichever Player-tagged
            // collider entered.
            playerMotor.currentHealth = 0;
            lookAtLight.SetActive(true);
            audioSource.PlayOneShot(hitAudio);
        }
    }
}
