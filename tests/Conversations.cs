/*
 * Checks the four conversation scripts by acting as the player: a trigger-enter message from the
 * player's collider, then E presses of one frame each, reading each bubble's BubbleIsActive bool,
 * the input lock, the prompt and the talk object's active flag after each press. The player, its
 * input component, two bubble objects with Animators and a prompt object are fields, and xUnit
 * builds a fresh instance for each test. Every test runs one frame before the first trigger
 * message, so Start runs with the talk's fields already filled in.
 */
using Invector.CharacterController;
using UnityEngine;
using Xunit;

public class Conversations : SceneTest
{
    readonly Collider player = Player();
    readonly vThirdPersonInput input;
    readonly GameObject bubble1 = NewAnimator("bubble1").gameObject, bubble2 = NewAnimator("bubble2").gameObject, prompt = new GameObject("convoUI");

    /// <summary>
    /// Set in the constructor because a field initializer cannot read another instance field such
    /// as player.
    /// </summary>
    public Conversations() => input = player.gameObject.AddComponent<vThirdPersonInput>();

    /// <summary>
    /// GetBool gives false for a name never set, so an untouched bubble counts as hidden.
    /// </summary>
    static bool Shown(GameObject bubble) => bubble.GetComponent<Animator>().GetBool("BubbleIsActive");

    /// <summary>
    /// Press marks E as down for the next frame only, and that one frame uses it up.
    /// </summary>
    static void PressE()
    {
        Engine.Press(KeyCode.E);
        Engine.Frame(1f / 60);
    }

    [Fact]
    public void ThreePressesInRangeRunTheTalkOneStageAtATime()
    {
        conversationStarter talk = new GameObject("talk").AddComponent<conversationStarter>();
        (talk.player, talk.vController, talk.conversation1, talk.conversation2, talk.convoUI) = (player.gameObject, input, bubble1, bubble2, prompt);
        // This frame runs Start on the talk with its fields already assigned.
        Engine.Frame(1f / 60);

        // A press before any trigger message comes while the player is out of range and must
        // change nothing.
        PressE();
        Assert.False(Shown(bubble1));
        Assert.False(input.lockInput);

        talk.gameObject.SendMessage("OnTriggerEnter", player);
        PressE();
        Assert.True(Shown(bubble1));
        Assert.False(Shown(bubble2));
        Assert.True(input.lockInput);
        Assert.False(prompt.activeSelf);

        // A frame with no key down keeps the first bubble up, so only a press moves the talk on.
        Engine.Frame(1f / 60);
        Assert.True(Shown(bubble1));
        PressE();
        Assert.False(Shown(bubble1));
        Assert.True(Shown(bubble2));
        Assert.True(input.lockInput);

        PressE();
        Assert.False(Shown(bubble1) || Shown(bubble2));
        Assert.False(input.lockInput);
        Assert.False(talk.gameObject.activeSelf);
    }

    [Fact]
    public void OneBubbleTalkOpensThenCloses()
    {
        SingleConversationStarter talk = new GameObject("talk").AddComponent<SingleConversationStarter>();
        (talk.player, talk.vController, talk.conversation1, talk.convoUI) = (player.gameObject, input, bubble1, prompt);
        Engine.Frame(1f / 60);
        talk.gameObject.SendMessage("OnTriggerEnter", player);

        PressE();
        Assert.True(Shown(bubble1));
        Assert.False(prompt.activeSelf);
        Assert.True(input.lockInput);
        Assert.True(talk.gameObject.activeSelf);

        PressE();
        Assert.False(Shown(bubble1));
        Assert.False(input.lockInput);
        Assert.False(talk.gameObject.activeSelf);
    }

    [Fact]
    public void TalkWithFollowUpStartsTheAnimationAndCanBeHeldAgain()
    {
        conversationAnimStarter talk = new GameObject("talk").AddComponent<conversationAnimStarter>();
        (talk.player, talk.vController, talk.conversation1, talk.conversation2, talk.convoUI) = (player.gameObject, input, bubble1, bubble2, prompt);
        talk.toDeactivateAfterConversation = new GameObject("guardAtDoor");
        talk.anim = NewAnimator("guard");
        talk.audioSource = talk.gameObject.AddComponent<AudioSource>();
        talk.audioClip = new AudioClip { name = "gateOpens" };
        Engine.Frame(1f / 60);
        talk.gameObject.SendMessage("OnTriggerEnter", player);

        PressE();
        PressE();
        // The third press ends the talk, and its console text is captured because the stub's
        // PlayOneShot only writes the clip's name in quotes.
        string output = Output(PressE);
        Assert.False(talk.toDeactivateAfterConversation.activeSelf);
        Assert.True(talk.anim.GetBool("animationStart"));
        Assert.Contains("'gateOpens'", output);
        Assert.True(prompt.activeSelf);
        Assert.False(input.lockInput);
        Assert.True(talk.gameObject.activeSelf);

        // The talk object stays active, so one more press in range opens the first bubble again.
        PressE();
        Assert.True(Shown(bubble1));
        Assert.True(input.lockInput);
    }

    [Fact]
    public void BoatTalkKeepsThePromptThenStartsTheBoat()
    {
        conversationStarterBoat talk = new GameObject("talk").AddComponent<conversationStarterBoat>();
        (talk.player, talk.vController, talk.conversation1, talk.conversation2, talk.convoUI) = (player.gameObject, input, bubble1, bubble2, prompt);
        talk.boatAnim = NewAnimator("boat");
        Engine.Frame(1f / 60);
        talk.gameObject.SendMessage("OnTriggerEnter", player);

        // Unlike the other talks, this one keeps the prompt shown during the first bubble.
        PressE();
        Assert.True(prompt.activeSelf);
        PressE();
        // The boat waits for the third press, which also closes the talk and turns it off.
        Assert.False(talk.boatAnim.GetBool("boatStarted"));
        PressE();
        Assert.True(talk.boatAnim.GetBool("boatStarted"));
        Assert.False(prompt.activeSelf);
        Assert.False(input.lockInput);
        Assert.False(talk.gameObject.activeSelf);
    }
}
