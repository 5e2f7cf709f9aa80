using UnityEngine;
using RootMotion;
using RootMotion.FinalIK;

	/// <summary>
	/// Sets a target for the AimController to follow, based on proximity.
	/// </summary>
	public class AimTrigger: MonoBehaviour {

		/// <summary>
		/// The target to look at when entering this trigger
		/// </summary>
		[Tooltip("The target to look at when entering this trigger")]
		public Transform aimTarget;

		/// <summary>
		/// The layer(s) of your character
		/// </summary>
		[Tooltip("The layer(s) of your character")]
		public LayerMask layers;

        // When character's collider enters this trigger
        void OnTriggerEnter(Collider c) {
			// Return if not the correct layer
			if (!layers.Contains(c.gameObject.layer)) return;

			// Return if no attachedRigidbody found
			if (c.attachedRigidbody == null) return;

			// Grab the AimController component from the character
			AimController aimController = c.attachedRigidbody.GetComponent<AimController>();

			// Return if no AimController component found
			if (aimController == null) return;

			// Setting the aimTarget for the AimController
			aimController.target = aimTarget;
		}

        // When character's collider exits this trigger
        void OnTriggerExit(Collider c) {
			// Return if not the correct layer
			if (!layers.Contains(c.gameObject.layer)) return;

			// Return if no attachedRigidbody found
			if (c.attachedRigidbody == null) return;

			// Grab the AimController component from the character
			AimController aimController = c.attachedRigidbody.GetComponent<AimController>();

			// Return if no AimController component found
			if (aimController == null) return;

			// Unsetting the aimTarget for the AimController
			aimController.target = null;
		}
	}
