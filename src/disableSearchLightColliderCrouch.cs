/*
 * Turns the search-light collider off only while the player is inside this trigger and crouching.
 * OnTriggerStay re-checks the crouch state on each physics step, and the collider is turned back
 * on whenever the player leaves.
 */
using UnityEngine;
using Invector.CharacterController;

public class disableSearchLightColliderCrouch : MonoBehaviour
{
    public GameObject searchLightCollider;
    public vThirdPersonController player;
    


    void OnTriggerStay (Collider col)
    {
        if (col.gameObject.tag == "Player")
        {

            // The crouch flag comes from the assigned controller field, not from the collider that
            // caused this call.
            if (player.isCrouching)
            {
                searchLightCollider.SetActive(false);
                Debug.Log("player is in collider, crouching, so searchLightCollider is disabled");

            }

            if (!player.isCrouching)
            {
                searchLightCollider.SetActive(true);
                Debug.Log("player is in collider, but not crouching, so searchLightCollider is enabled");

            }

        }

    }

    void OnTriggerExit (Collider col)
    {
        if (col.gameObject.tag == "Player")
        {

            // This covers leaving while crouched; otherwise the collider would stay off.
            searchLightCollider.SetActive(true);
            Debug.Log("player left collider, searchLightCollider enabled");

        }
    }
}
