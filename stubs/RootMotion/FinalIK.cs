// Small replacement for the third-party IK package (RootMotion Final IK), written from how
// src/ calls it: only the members that the scripts use.
using UnityEngine;

namespace RootMotion
{
    public static class LayerMaskExtensions
    {
        /// <summary>True where the layer's bit is set in the mask.</summary>
        public static bool Contains(this LayerMask mask, int layer) => (mask.value & (1 << layer)) != 0;
    }
}

namespace RootMotion.FinalIK
{
    public class AimController : MonoBehaviour
    {
        /// <summary>What the character aims at; null for none.</summary>
        public Transform target;
    }
}
