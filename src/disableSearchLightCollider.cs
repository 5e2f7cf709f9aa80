/*
 * Turns the search-light collider object off while a Player-tagged collider is inside this trigger
 * and back on when it leaves.
 */
using UnityEngine;
using Invector.CharacterController;


public class disableSearchLightCollider : MonoBehaviour
{
    #region Public Paramter
    public GameObject searchLightCollider;

    #endregion

    void OnTriggerEnter (Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            searchLightCollider.SetActive(false);
            Debug.Log("searchLightCollider disabled");
        }
    }

    void OnTriggerExit (Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            // With overlapping zones, leaving either one turns the collider back on even if the
            // player is still inside another.
            searchLightCollider.SetActive(true);
            Debug.Log("searchLightCollider enabled");
        }
    }
}
