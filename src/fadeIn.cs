/*
 * Fades the audio mixer to the normal snapshot over 3 seconds when the scene starts.
 */
using UnityEngine;
using Invector.CharacterController;

using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class fadeIn : MonoBehaviour

{
    public AudioMixerSnapshot silent;
    public AudioMixerSnapshot normal;


    private void Start()
    {
        normal.TransitionTo(3f);
    }
}
