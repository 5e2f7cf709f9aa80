/*
 * Keeps the new camera active while a Player-tagged collider stays inside this trigger, and
 * restores the current camera on exit.
 */
using UnityEngine;
using Invector.CharacterController;

public class cameraActivationStay : MonoBehaviour
{

    public GameObject currentCamera;
    public GameObject newCamera;
   

    private void Start()
    {

    }


    /// <summary>
    /// The switch repeats on each physics step while the player stays inside.
    /// </summary>
    void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            currentCamera.SetActive(false);
            newCamera.SetActive(true);

        }
    }

    void OnTriggerExit (Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            newCamera.SetActive(false);
            currentCamera.SetActive(true);
        }
    }
}
