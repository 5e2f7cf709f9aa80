// The start: plays the engine's part. It builds the intro scene and the gameplay scene as their
// scene files would hold them, runs frames, and walks the player through every script with
// trigger and collision messages and key presses.
using System;
using Invector;
using Invector.CharacterController;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

// Sixty frames per second, the same step Engine.Run uses, so Engine.Frame(frame) and Run count
// time alike.
const float frame = 1f / 60;

Step("Intro scene: the cutscene plays until it loads the gameplay scene");
// The stub's LoadScene raises the scene number and clears all objects and coroutines, so it has to
// come first: each GameObject keeps the scene number it was created in, and objects made before
// this call would never be live.
SceneManager.LoadScene("000_intro");
// The fields are filled right after AddComponent and before any frame, because Start runs in the
// first Engine.Frame where the object is live. Objects made with Inactive get no Start, Update or
// messages until something activates them.
Cutscene intro = new GameObject("Cutscene").AddComponent<Cutscene>();
(intro.sleepCharacter, intro.barsCharacter, intro.background) = (new GameObject("sleepCharacter"), Inactive("barsCharacter"), new GameObject("background"));
(intro.sleepCharAnim, intro.barsCharAnim, intro.backgroundAnim, intro.backgroundFadeAnim) = (NewAnimator("sleepCharacterModel"), NewAnimator("barsCharacterModel"), NewAnimator("backgroundText"), NewAnimator("backgroundFade"));
(intro.textAAnim, intro.textBAnim, intro.textCAnim, intro.textDAnim) = (NewAnimator("textA"), NewAnimator("textB"), NewAnimator("textC"), NewAnimator("textD"));
(intro.topDownCam, intro.wakeUpCam, intro.outsideCam, intro.outsideCamClose, intro.breakOutCam, intro.barsFallCam) = (Inactive("topDownCam"), Inactive("wakeUpCam"), Inactive("outsideCam"), Inactive("outsideCamClose"), Inactive("breakOutCam"), Inactive("barsFallCam"));
(intro.topDownCamAnim, intro.wakeUpCamAnim, intro.outsideCamAnim, intro.breakOutCamAnim) = (NewAnimator("topDownCamRig"), NewAnimator("wakeUpCamRig"), NewAnimator("outsideCamRig"), NewAnimator("breakOutCamRig"));
(intro.snapshotSilent, intro.snapShotNormal) = (new AudioMixerSnapshot { name = "Silent" }, new AudioMixerSnapshot { name = "Normal" });
// Runs frames until some behaviour or coroutine loads this scene, and nothing else ends the loop.
// After that load the intro's objects carry an old scene number, so they get no more Start, Update
// or messages.
RunUntilScene("001_prison_gameplay");

Step("Gameplay scene: the player, the game controller, the audio fade-in and one object for each script");
// The tag "Player" makes CompareTag("Player") true, and layer 8 is the one bit the aim trigger's
// mask sets: 1 << 8 = 256.
GameObject playerObject = new GameObject("Player") { tag = "Player", layer = 8 };
// This collider is the argument of every trigger message below. Its attachedRigidbody walks from
// this object up through the parents and finds the Rigidbody added next.
Collider player = playerObject.AddComponent<Collider>();
playerObject.AddComponent<Rigidbody>();
vThirdPersonController controller = playerObject.AddComponent<vThirdPersonController>();
controller.currentHealth = 100;
vThirdPersonInput input = playerObject.AddComponent<vThirdPersonInput>();
playerObject.AddComponent<AimController>();
// It sits on an object of its own, and as the only vGameController in the scene it is what
// FindObjectOfType<vGameController> returns.
new GameObject("GameController").AddComponent<vGameController>();
// One pair of snapshots, shared by the fade-in and the credits trigger.
AudioMixerSnapshot silent = new AudioMixerSnapshot { name = "Silent" }, normal = new AudioMixerSnapshot { name = "Normal" };
fadeIn fade = new GameObject("AudioFadeIn").AddComponent<fadeIn>();
(fade.silent, fade.normal) = (silent, normal);

GameObject doorTrigger = new GameObject("doorTrigger");
doorTrigger.AddComponent<doorHandler>();
GameObject door = new GameObject("door");
// The door is a child of the trigger, so doorTrigger.transform.Find("door") reaches it, and it is
// live only while the trigger is.
door.transform.parent = doorTrigger.transform;
door.AddComponent<Animator>();

GameObject checkpointTrigger = new GameObject("checkpoint");
checkpointTrigger.AddComponent<checkpoint>();

// The yard camera starts inactive and is shared: it is also the camera zone's current camera and
// carries the look-at script. That script's Start and Update wait until the camera becomes active.
cameraActivation cameraSwitch = new GameObject("cameraSwitch").AddComponent<cameraActivation>();
(cameraSwitch.currentCamera, cameraSwitch.newCamera, cameraSwitch.backToCurrentTrigger) = (new GameObject("hallCamera"), Inactive("yardCamera"), Inactive("cameraSwitchBack"));
cameraActivationStay cameraZone = new GameObject("cameraZone").AddComponent<cameraActivationStay>();
(cameraZone.currentCamera, cameraZone.newCamera) = (cameraSwitch.newCamera, Inactive("cellCamera"));
cameraLookAt cameraFollow = cameraSwitch.newCamera.AddComponent<cameraLookAt>();
(cameraFollow.target, cameraFollow.degreesPerSecond) = (playerObject.transform, 90);

// The mask value 1 << 8 selects layer 8 alone, the player's layer.
AimTrigger aimTrigger = new GameObject("aimTrigger").AddComponent<AimTrigger>();
(aimTrigger.aimTarget, aimTrigger.layers) = (new GameObject("guardTower").transform, new LayerMask { value = 1 << 8 });

GameObject searchLight = new GameObject("searchLight");
// The light stands at (0, 10, 5), above and behind the player at the origin, so facing the player
// means looking along (0, -10, -5).
searchLight.transform.position = new Vector3(0, 10, 5);
searchLight.AddComponent<lightLookAtPlayer>().target = playerObject.transform;
GameObject searchLightCollider = new GameObject("searchLightCollider");
// As a child of the light, the collider object stops being live, and gets no messages, whenever
// the light is inactive.
searchLightCollider.transform.parent = searchLight.transform;
searchLightCollision catcher = searchLightCollider.AddComponent<searchLightCollision>();
(catcher.player, catcher.playerMotor, catcher.lookAtLight, catcher.hitAudio) = (playerObject, controller, Inactive("lookAtLight"), new AudioClip { name = "searchlightHit" });
catcher.audioSource = searchLightCollider.AddComponent<AudioSource>();
// Both zones hold the same collider object as the catcher. If either turns it off, the catch
// message near the end reaches no script, because SendMessage skips objects that are not live.
disableSearchLightCollider hidingZone = new GameObject("hidingZone").AddComponent<disableSearchLightCollider>();
hidingZone.searchLightCollider = searchLightCollider;
disableSearchLightColliderCrouch crouchZone = new GameObject("crouchZone").AddComponent<disableSearchLightColliderCrouch>();
(crouchZone.searchLightCollider, crouchZone.player) = (searchLightCollider, controller);

// One emission animator is shared by the button, the line and the line door, and the three door
// animators are shared by the button and the line.
Animator emission = NewAnimator("lightLineEmission");
Animator doorA = NewAnimator("doorA"), doorB = NewAnimator("doorB"), doorC = NewAnimator("doorC");
lightLinePuzzle button = new GameObject("lightLineButton").AddComponent<lightLinePuzzle>();
// The button's Animator has to exist before line.button is set below, because GetComponent gives
// null when there is none.
button.gameObject.AddComponent<Animator>();
(button.lightLineEdge, button.emissionAnim, button.doorA, button.doorB, button.doorC) = (new GameObject("lightLineEdge"), emission, doorA, doorB, doorC);
emissionLine line = new GameObject("lightLine").AddComponent<emissionLine>();
(line.emissionAnim, line.button, line.doorA, line.doorB, line.doorC) = (emission, button.GetComponent<Animator>(), doorA, doorB, doorC);
lightLineDoor lineDoor = new GameObject("lightLineDoor").AddComponent<lightLineDoor>();
lineDoor.gameObject.AddComponent<Animator>();
lineDoor.emissionLine = emission;

// Each bubble is an object with an Animator, and vController is the player's input component, the
// same one for all four talks.
conversationStarter guardTalk = new GameObject("guardTalk").AddComponent<conversationStarter>();
(guardTalk.player, guardTalk.vController, guardTalk.conversation1, guardTalk.conversation2, guardTalk.convoUI) = (playerObject, input, NewAnimator("guardBubble1").gameObject, NewAnimator("guardBubble2").gameObject, new GameObject("guardPrompt"));
SingleConversationStarter prisonerTalk = new GameObject("prisonerTalk").AddComponent<SingleConversationStarter>();
(prisonerTalk.player, prisonerTalk.vController, prisonerTalk.conversation1, prisonerTalk.convoUI) = (playerObject, input, NewAnimator("prisonerBubble").gameObject, new GameObject("prisonerPrompt"));
conversationAnimStarter gateTalk = new GameObject("gateTalk").AddComponent<conversationAnimStarter>();
(gateTalk.player, gateTalk.vController, gateTalk.conversation1, gateTalk.conversation2, gateTalk.convoUI) = (playerObject, input, NewAnimator("gateBubble1").gameObject, NewAnimator("gateBubble2").gameObject, new GameObject("gatePrompt"));
(gateTalk.anim, gateTalk.toDeactivateAfterConversation, gateTalk.audioClip) = (NewAnimator("gate"), new GameObject("gateGuard"), new AudioClip { name = "gateOpens" });
gateTalk.audioSource = gateTalk.gameObject.AddComponent<AudioSource>();
conversationStarterBoat boatTalk = new GameObject("boatTalk").AddComponent<conversationStarterBoat>();
(boatTalk.player, boatTalk.vController, boatTalk.conversation1, boatTalk.conversation2, boatTalk.convoUI) = (playerObject, input, NewAnimator("boatBubble1").gameObject, NewAnimator("boatBubble2").gameObject, new GameObject("boatPrompt"));
boatTalk.boatAnim = NewAnimator("boat");

credits creditsTrigger = new GameObject("credits").AddComponent<credits>();
(creditsTrigger.player, creditsTrigger.vController, creditsTrigger.silent, creditsTrigger.normal) = (playerObject, input, silent, normal);
(creditsTrigger.aGameByAnim, creditsTrigger.cydezaGarrotoAnim, creditsTrigger.madeForAnim, creditsTrigger.thisGameWouldAnim, creditsTrigger.assetListAnim) = (NewAnimator("aGameBy"), NewAnimator("authors"), NewAnimator("madeFor"), NewAnimator("thisGameWould"), NewAnimator("assetList"));
(creditsTrigger.specialThanksAnim, creditsTrigger.slackChannelAnim, creditsTrigger.communityAnim, creditsTrigger.thankYouAnim, creditsTrigger.fade) = (NewAnimator("specialThanks"), NewAnimator("slackChannel"), NewAnimator("community"), NewAnimator("thankYou"), NewAnimator("fadeToBlack"));

Step("The scene's first frame starts every script");
// The first frame starts each behaviour on a live object in creation order, then runs Update, the
// coroutines and LateUpdate. Behaviours on inactive objects stay unstarted.
Engine.Frame(frame);

Step("Door: the player walks in, leaves, and the door closes 2 s later");
// Enter and exit come in the same instant with no frame between them. Run(2.5f) then plays
// ceil(150 - 0.001) = 150 frames.
doorTrigger.SendMessage("OnTriggerEnter", player);
doorTrigger.SendMessage("OnTriggerExit", player);
Engine.Run(2.5f);

Step("Checkpoint: the player's respawn point moves here");
// No frame follows, because the message runs its handler at once.
checkpointTrigger.SendMessage("OnTriggerEnter", player);

Step("Camera switch: the player walks into the yard, which the yard camera follows");
cameraSwitch.gameObject.SendMessage("OnTriggerEnter", player);
// Run(1) plays 60 frames.
Engine.Run(1);

Step("Camera zone: the cell camera holds while the player stays, and leaving gives back the yard camera");
// Stay and exit arrive back to back, with no frame between them.
cameraZone.gameObject.SendMessage("OnTriggerStay", player);
cameraZone.gameObject.SendMessage("OnTriggerExit", player);

Step("Aim trigger: the player aims at the guard tower while inside");
aimTrigger.gameObject.SendMessage("OnTriggerEnter", player);
aimTrigger.gameObject.SendMessage("OnTriggerExit", player);

Step("Hiding zone under the searchlight");
hidingZone.gameObject.SendMessage("OnTriggerEnter", player);
hidingZone.gameObject.SendMessage("OnTriggerExit", player);

Step("Crouch zone under the searchlight: crouching, standing up, crouching out");
// SendMessage runs the handler at once, so the value of isCrouching set just before each message
// is the one in place during that call.
controller.isCrouching = true;
crouchZone.gameObject.SendMessage("OnTriggerStay", player);
controller.isCrouching = false;
crouchZone.gameObject.SendMessage("OnTriggerStay", player);
controller.isCrouching = true;
crouchZone.gameObject.SendMessage("OnTriggerExit", player);
// The player stands again, so the later steps begin with the player upright.
controller.isCrouching = false;

Step("Light-line puzzle: the player steps on the button, then walks the line and off it");
button.gameObject.SendMessage("OnTriggerEnter", player);
button.gameObject.SendMessage("OnTriggerExit", player);
// Collision messages carry a Collision built from the player's GameObject, not the collider that
// the trigger messages use.
line.gameObject.SendMessage("OnCollisionEnter", new Collision(playerObject));
Engine.Run(1);
line.gameObject.SendMessage("OnCollisionExit", new Collision(playerObject));
// One more frame after the exit, so Update and any coroutine due by then run.
Engine.Frame(frame);

// The line counts match the presses the talks take: three for a two-bubble talk (two bubbles, then
// the close) and two for the one-bubble talk.
Talk("Conversation with the guard", guardTalk.gameObject, 3);
Talk("One-bubble conversation with a prisoner", prisonerTalk.gameObject, 2);
Talk("Conversation at the gate, with its follow-up", gateTalk.gameObject, 3);
Talk("Conversation that starts the boat", boatTalk.gameObject, 3);

Step("The searchlight catches the player");
// This message reaches a script only if the collider and its parent light are both active at this
// point.
searchLightCollider.SendMessage("OnTriggerEnter", player);

Step("Credits: the player reaches the end and the credits roll into the main menu");
creditsTrigger.gameObject.SendMessage("OnTriggerEnter", player);
// Ends only when some script loads the main menu. That load clears every object, so the program
// finishes on an empty scene.
RunUntilScene("000_mainMenu");

static void Step(string text) => Console.WriteLine($"== {text}");

// Each animator gets an object of its own, named after it, with no parent.
static Animator NewAnimator(string name) => new GameObject(name).AddComponent<Animator>();

static GameObject Inactive(string name)
{
    GameObject go = new GameObject(name);
    // A GameObject starts active, so it is turned off right after it is created.
    go.SetActive(false);
    return go;
}

// The name is checked before each frame, so if the scene is already active, no frame runs.
static void RunUntilScene(string name)
{
    while (SceneManager.GetActiveScene().name != name) Engine.Frame(frame);
}

/// <summary>The player walks up to the speaker and presses E for each line, a second apart.</summary>
void Talk(string step, GameObject speaker, int lines)
{
    // Talk is not static because it uses the top-level player collider.
    Step(step);
    speaker.SendMessage("OnTriggerEnter", player);
    for (int i = 0; i < lines; i++)
    {
        // Press makes E down for the next frame only, the first of the 60 that Run(1) plays, so
        // each line gets one key-down, a second apart.
        Engine.Press(KeyCode.E);
        Engine.Run(1);
    }
    // The exit comes after the last line's second has passed.
    speaker.SendMessage("OnTriggerExit", player);
}
