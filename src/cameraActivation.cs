/*
 * One-way camera switch. When a Player-tagged collider enters, it turns off the current camera,
 * turns on the new one, enables the backToCurrentTrigger object and then deactivates itself. It
 * fires once until something re-enables it.
 */
using UnityEngine;
using Invector.CharacterController;

public class cameraActivation : MonoBehaviour
{
   
    public GameObject currentCamera;
    public GameObject newCamera;
    public GameObject backToCurrentTrigger;

    private void Start()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            Debug.Log("Collision happened!");
            currentCamera.SetActive(false);
            Debug.Log("currentCamera deactivated");
            newCamera.SetActive(true);
            Debug.Log("newCamera activated");
            backToCurrentTrigger.SetActive(true);
            Debug.Log("backToCurrentTrigger activated");
            gameObject.SetActive(false);
        }
    }
}
