/*
 * Checks the trigger- and collision-driven scene scripts by sending their Unity message names
 * straight to the owning object with SendMessage, with no physics involved. Each test builds the
 * smallest object graph the script reads, such as a Player-tagged collider from the base class,
 * animators, camera objects or a controller. It then asserts the state each message leaves behind.
 * Timed behaviour is checked by advancing Engine time in slices on either side of the threshold,
 * and per-frame behaviour by running single 1/60 s frames between messages.
 */
using Invector;
using Invector.CharacterController;
using RootMotion.FinalIK;
using UnityEngine;
using Xunit;

public class Triggers : SceneTest
{
    [Fact]
    public void DoorOpensOnEnterAndClosesTwoSecondsAfterThePlayerLeavesUnlessThePlayerComesBack()
    {
        GameObject trigger = new GameObject("doorTrigger");
        trigger.AddComponent<doorHandler>();
        // The door is a child of the trigger object, and its Animator is the one whose isOpen flag
        // the test watches.
        GameObject door = new GameObject("door");
        door.transform.parent = trigger.transform;
        Animator animator = door.AddComponent<Animator>();
        Collider player = Player();
        // One frame runs before any message, so the components have been through a frame of play
        // before the first trigger arrives.
        Engine.Frame(1f / 60);

        trigger.SendMessage("OnTriggerEnter", player);
        Assert.True(animator.GetBool("isOpen"));

        // After the player leaves, the door is still open at 1.9 s and shut by 2.1 s, which
        // brackets the two-second delay.
        trigger.SendMessage("OnTriggerExit", player);
        Engine.Run(1.9f);
        Assert.True(animator.GetBool("isOpen"));
        Engine.Run(0.2f);
        Assert.False(animator.GetBool("isOpen"));

        // Re-entering 1 s after leaving cancels the pending close. At 1 + 1.5 = 2.5 s since the
        // exit, past the delay, the door is still open.
        trigger.SendMessage("OnTriggerEnter", player);
        trigger.SendMessage("OnTriggerExit", player);
        Engine.Run(1f);
        trigger.SendMessage("OnTriggerEnter", player);
        Engine.Run(1.5f);
        Assert.True(animator.GetBool("isOpen"));
    }

    [Fact]
    public void CheckpointBecomesTheSpawnPointOnlyForThePlayer()
    {
        vGameController game = new GameObject("gameController").AddComponent<vGameController>();
        checkpoint point = new GameObject("checkpoint").AddComponent<checkpoint>();
        Collider guard = new GameObject("guard") { tag = "Enemy" }.AddComponent<Collider>();

        // A collider tagged Enemy is ignored, so the spawn point stays null until the
        // Player-tagged collider enters.
        point.gameObject.SendMessage("OnTriggerEnter", guard);
        Assert.Null(game.spawnPoint);

        point.gameObject.SendMessage("OnTriggerEnter", Player());
        Assert.Same(point.transform, game.spawnPoint);
    }

    /// <summary>An aim trigger for characters on layer 8.</summary>
    static AimTrigger NewAimTrigger()
    {
        AimTrigger trigger = new GameObject("aimTrigger").AddComponent<AimTrigger>();
        trigger.aimTarget = new GameObject("aimTarget").transform;
        // 1 << 8 is 256, a mask that holds layer 8 only. Layer 9 would be bit 512 and falls
        // outside it.
        trigger.layers = new LayerMask { value = 1 << 8 };
        return trigger;
    }

    [Fact]
    public void AimTriggerSetsAndClearsTheTargetOfACharacterOnItsLayers()
    {
        AimTrigger trigger = NewAimTrigger();
        GameObject character = new GameObject("character");
        character.AddComponent<Rigidbody>();
        AimController aim = character.AddComponent<AimController>();
        // The collider sits on a layer-8 child, while the Rigidbody and AimController are on the
        // parent. The test therefore checks that the controller is found from a child collider
        // whose parent carries the Rigidbody.
        GameObject capsule = new GameObject("capsule") { layer = 8 };
        capsule.transform.parent = character.transform;
        Collider collider = capsule.AddComponent<Collider>();

        trigger.gameObject.SendMessage("OnTriggerEnter", collider);
        Assert.Same(trigger.aimTarget, aim.target);
        trigger.gameObject.SendMessage("OnTriggerExit", collider);
        Assert.Null(aim.target);
    }

    [Fact]
    public void AimTriggerLeavesTheTargetAloneForOtherLayersAndIncompleteCharacters()
    {
        AimTrigger trigger = NewAimTrigger();
        // Layer 9 is outside the mask, so this character keeps a null target even though it has
        // both components.
        GameObject other = new GameObject("otherLayer") { layer = 9 };
        other.AddComponent<Rigidbody>();
        AimController aim = other.AddComponent<AimController>();
        GameObject noAim = new GameObject("noAimController") { layer = 8 };
        noAim.AddComponent<Rigidbody>();

        trigger.gameObject.SendMessage("OnTriggerEnter", other.AddComponent<Collider>());
        Assert.Null(aim.target);
        // These two messages have no assertions. A layer-8 collider with no Rigidbody, and one
        // whose object has a Rigidbody but no AimController, only need to be handled without
        // throwing.
        trigger.gameObject.SendMessage("OnTriggerEnter", new GameObject("noRigidbody") { layer = 8 }.AddComponent<Collider>());
        trigger.gameObject.SendMessage("OnTriggerExit", noAim.AddComponent<Collider>());
    }

    [Fact]
    public void CameraSwitchFiresOnceThenTurnsItselfOff()
    {
        cameraActivation trigger = new GameObject("cameraTrigger").AddComponent<cameraActivation>();
        trigger.currentCamera = new GameObject("currentCamera");
        trigger.newCamera = Inactive("newCamera");
        trigger.backToCurrentTrigger = Inactive("backTrigger");
        Collider player = Player();

        // One entry hides the current camera, shows the new camera and its return trigger, and
        // deactivates the trigger's own object.
        trigger.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.False(trigger.currentCamera.activeSelf);
        Assert.True(trigger.newCamera.activeSelf);
        Assert.True(trigger.backToCurrentTrigger.activeSelf);
        Assert.False(trigger.gameObject.activeSelf);

        // With the trigger object now inactive, a second entry changes nothing, so the camera that
        // was switched back on stays on.
        trigger.currentCamera.SetActive(true);
        trigger.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.True(trigger.currentCamera.activeSelf);
    }

    [Fact]
    public void CameraZoneHoldsTheNewCameraWhileThePlayerStays()
    {
        cameraActivationStay zone = new GameObject("cameraZone").AddComponent<cameraActivationStay>();
        zone.currentCamera = new GameObject("currentCamera");
        zone.newCamera = Inactive("newCamera");
        Collider player = Player();

        // The switch follows OnTriggerStay rather than entry, and leaving restores both cameras.
        zone.gameObject.SendMessage("OnTriggerStay", player);
        Assert.False(zone.currentCamera.activeSelf);
        Assert.True(zone.newCamera.activeSelf);

        zone.gameObject.SendMessage("OnTriggerExit", player);
        Assert.True(zone.currentCamera.activeSelf);
        Assert.False(zone.newCamera.activeSelf);
    }

    [Fact]
    public void SearchlightKillsThePlayerShowsTheLightAndPlaysTheHit()
    {
        Collider player = Player();
        searchLightCollision light = new GameObject("searchLight").AddComponent<searchLightCollision>();
        light.player = player.gameObject;
        light.playerMotor = player.gameObject.AddComponent<vThirdPersonController>();
        light.playerMotor.currentHealth = 100;
        light.lookAtLight = Inactive("lookAtLight");
        light.audioSource = light.gameObject.AddComponent<AudioSource>();
        light.hitAudio = new AudioClip { name = "hit" };

        string output = Output(() => light.gameObject.SendMessage("OnTriggerEnter", player));

        Assert.Equal(0, light.playerMotor.currentHealth);
        Assert.True(light.lookAtLight.activeSelf);
        Assert.Contains("'hit'", output);
    }

    [Fact]
    public void HidingZoneSwitchesTheSearchlightColliderOffWhileInside()
    {
        disableSearchLightCollider zone = new GameObject("hidingZone").AddComponent<disableSearchLightCollider>();
        zone.searchLightCollider = new GameObject("searchLightCollider");
        Collider player = Player();

        zone.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.False(zone.searchLightCollider.activeSelf);
        zone.gameObject.SendMessage("OnTriggerExit", player);
        Assert.True(zone.searchLightCollider.activeSelf);
    }

    [Fact]
    public void CrouchZoneHidesOnlyACrouchingPlayerAndLeavingRestoresTheLight()
    {
        disableSearchLightColliderCrouch zone = new GameObject("crouchZone").AddComponent<disableSearchLightColliderCrouch>();
        zone.searchLightCollider = new GameObject("searchLightCollider");
        Collider player = Player();
        zone.player = player.gameObject.AddComponent<vThirdPersonController>();

        // Staying while crouched switches the searchlight collider off, and staying while standing
        // turns it back on, so each stay message re-checks the crouch flag.
        zone.player.isCrouching = true;
        zone.gameObject.SendMessage("OnTriggerStay", player);
        Assert.False(zone.searchLightCollider.activeSelf);
        zone.player.isCrouching = false;
        zone.gameObject.SendMessage("OnTriggerStay", player);
        Assert.True(zone.searchLightCollider.activeSelf);

        // Leaving while still crouched also turns the collider back on.
        zone.player.isCrouching = true;
        zone.gameObject.SendMessage("OnTriggerStay", player);
        zone.gameObject.SendMessage("OnTriggerExit", player);
        Assert.True(zone.searchLightCollider.activeSelf);
    }

    [Fact]
    public void LightLineButtonLightsTheLineAndOpensDoorsUntilThePlayerLeavesTheLine()
    {
        Animator emission = NewAnimator("emission");
        Animator[] doors = { NewAnimator("doorA"), NewAnimator("doorB"), NewAnimator("doorC") };
        lightLinePuzzle button = new GameObject("button").AddComponent<lightLinePuzzle>();
        // The button's own Animator carries isPressed. The emission and door animators are shared
        // by the button and the line.
        Animator buttonAnimator = button.gameObject.AddComponent<Animator>();
        (button.emissionAnim, button.doorA, button.doorB, button.doorC) = (emission, doors[0], doors[1], doors[2]);
        emissionLine line = new GameObject("line").AddComponent<emissionLine>();
        (line.emissionAnim, line.doorA, line.doorB, line.doorC) = (emission, doors[0], doors[1], doors[2]);
        lightLineDoor lineDoor = new GameObject("lineDoor").AddComponent<lightLineDoor>();
        Animator lineDoorAnimator = lineDoor.gameObject.AddComponent<Animator>();
        lineDoor.emissionLine = emission;
        Collider player = Player();
        Engine.Frame(1f / 60);

        button.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.True(buttonAnimator.GetBool("isPressed"));
        Assert.True(emission.GetBool("isEmitting"));
        Assert.All(doors, door => Assert.True(door.GetBool("isOpen")));
        // The line door's isOpen is checked only after one more frame, which is when it follows
        // the emission animator.
        Engine.Frame(1f / 60);
        Assert.True(lineDoorAnimator.GetBool("isOpen"));

        // Releasing the button clears only isPressed. The line keeps emitting and the doors stay
        // open.
        button.gameObject.SendMessage("OnTriggerExit", player);
        Assert.False(buttonAnimator.GetBool("isPressed"));
        Assert.True(emission.GetBool("isEmitting"));

        // Touching and then leaving the line with the player's object turns emission off and
        // closes all three doors.
        line.gameObject.SendMessage("OnCollisionEnter", new Collision(player.gameObject));
        line.gameObject.SendMessage("OnCollisionExit", new Collision(player.gameObject));
        Assert.False(emission.GetBool("isEmitting"));
        Assert.All(doors, door => Assert.False(door.GetBool("isOpen")));
        // The line door closes one frame later, the same delay it showed when opening.
        Engine.Frame(1f / 60);
        Assert.False(lineDoorAnimator.GetBool("isOpen"));
    }
}
