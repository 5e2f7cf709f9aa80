using UnityEngine;
using System.Collections;
using Invector.CharacterController;

public class doorHandler : MonoBehaviour
{
    private Animator _animator;

    private void Start()
    {
        // Needs a child named exactly "door" with an Animator; without one, Start throws and the
        // door never opens.
        _animator = transform.Find("door").GetComponent<Animator>();
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            Debug.Log("Player is in trigger");

            StopAllCoroutines();
            _animator.SetBool("isOpen", true);

        }
    }

    /// <summary>
    /// Unity runs an OnTriggerExit that returns IEnumerator as a coroutine, so the door closes 2 s
    /// after the player leaves, unless the player steps back in first.
    /// </summary>
    IEnumerator OnTriggerExit(Collider col)
    {
        yield return new WaitForSeconds(2);

        if(col.gameObject.tag == "Player")
        {
            _animator.SetBool("isOpen", false);
        }
    }
}
