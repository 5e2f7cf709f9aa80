// Small replacement for the third-party character controller (Invector), written from how
// src/ calls it: only the members that the scripts use.
using UnityEngine;

namespace Invector.CharacterController
{
    public class vThirdPersonInput : MonoBehaviour
    {
        /// <summary>While true the player's input does not move the character.</summary>
        public bool lockInput { get; private set; }

        public void LockInput(bool value) => lockInput = value;
    }

    public class vThirdPersonMotor : MonoBehaviour
    {
        public float currentHealth;
    }

    public class vThirdPersonController : vThirdPersonMotor
    {
        public bool isCrouching;
    }
}

namespace Invector
{
    public class vGameController : MonoBehaviour
    {
        /// <summary>Where the player respawns.</summary>
        public Transform spawnPoint;
    }
}
