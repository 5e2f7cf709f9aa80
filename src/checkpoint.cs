/*
 * When a Player-tagged collider enters, it stores this trigger's Transform as the spawn point on
 * the first vGameController found.
 */
using UnityEngine;
using Invector;
using Invector.CharacterController;

public class checkpoint : MonoBehaviour
{
    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            vGameController controller = FindObjectOfType<vGameController>();
            controller.spawnPoint = transform;
        }
    }
}
