using Invector.CharacterController;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using Xunit;

public class Sequences : SceneTest
{
    [Fact]
    public void IntroCutsceneRunsItsStepsInOrderThenLoadsTheGameplay()
    {
        Cutscene intro = new GameObject("cutscene").AddComponent<Cutscene>();
        (intro.sleepCharacter, intro.barsCharacter, intro.background) = (new GameObject("sleepCharacter"), Inactive("barsCharacter"), new GameObject("background"));
        (intro.sleepCharAnim, intro.barsCharAnim, intro.backgroundAnim, intro.backgroundFadeAnim) = (NewAnimator("sleepChar"), NewAnimator("barsChar"), NewAnimator("backgroundText"), NewAnimator("backgroundFade"));
        (intro.textAAnim, intro.textBAnim, intro.textCAnim, intro.textDAnim) = (NewAnimator("textA"), NewAnimator("textB"), NewAnimator("textC"), NewAnimator("textD"));
        (intro.topDownCam, intro.wakeUpCam, intro.outsideCam, intro.outsideCamClose, intro.breakOutCam, intro.barsFallCam) = (Inactive("topDownCam"), Inactive("wakeUpCam"), Inactive("outsideCam"), Inactive("outsideCamClose"), Inactive("breakOutCam"), Inactive("barsFallCam"));
        (intro.topDownCamAnim, intro.wakeUpCamAnim, intro.outsideCamAnim, intro.breakOutCamAnim) = (NewAnimator("topDownCamAnim"), NewAnimator("wakeUpCamAnim"), NewAnimator("outsideCamAnim"), NewAnimator("breakOutCamAnim"));
        (intro.snapshotSilent, intro.snapShotNormal) = (new AudioMixerSnapshot { name = "Silent" }, new AudioMixerSnapshot { name = "Normal" });

        // Times add up from the first run. The top-down camera turns on between 11.9 s and 12.1 s,
        // and by then the background is already off.
        Engine.Run(11.9f);
        Assert.False(intro.topDownCam.activeSelf);
        Engine.Run(0.2f);
        Assert.True(intro.topDownCam.activeSelf);
        Assert.False(intro.background.activeSelf);

        // 11.9 + 0.2 + 34.8 = 46.9 s, so the swap from the sleeping character to the bar-breaking
        // one, along with the break-out camera, falls between 46.9 s and 47.1 s.
        Engine.Run(34.8f);
        Assert.True(intro.sleepCharacter.activeSelf);
        Engine.Run(0.2f);
        Assert.False(intro.sleepCharacter.activeSelf);
        Assert.True(intro.barsCharacter.activeSelf);
        Assert.True(intro.breakOutCam.activeSelf);

        // 47.1 + 9 = 56.1 s, so the gameplay scene loads between 56.1 s and 56.3 s, and until then
        // the scene is still the test one.
        Engine.Run(9f);
        Assert.Equal("test", SceneManager.GetActiveScene().name);
        Engine.Run(0.2f);
        Assert.Equal("001_prison_gameplay", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CreditsLockInputAndFadeToTheMenuAfterTheirSequence()
    {
        credits roll = new GameObject("credits").AddComponent<credits>();
        Collider player = Player();
        roll.vController = player.gameObject.AddComponent<vThirdPersonInput>();
        (roll.aGameByAnim, roll.cydezaGarrotoAnim, roll.madeForAnim, roll.thisGameWouldAnim, roll.assetListAnim) = (NewAnimator("aGameBy"), NewAnimator("names"), NewAnimator("madeFor"), NewAnimator("thisGameWould"), NewAnimator("assetList"));
        (roll.specialThanksAnim, roll.slackChannelAnim, roll.communityAnim, roll.thankYouAnim, roll.fade) = (NewAnimator("specialThanks"), NewAnimator("slackChannel"), NewAnimator("community"), NewAnimator("thankYou"), NewAnimator("fade"));
        (roll.silent, roll.normal) = (new AudioMixerSnapshot { name = "Silent" }, new AudioMixerSnapshot { name = "Normal" });
        // This is set to 1 so that reading 0 later shows the credits cleared it.
        PlayerPrefs.SetInt("ResetPosition", 1);

        // Entering with the Player-tagged collider starts the roll, and input is locked at once,
        // before any time passes.
        roll.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.True(roll.vController.lockInput);

        // Counting from that entry, the fade, the ResetPosition reset and the menu load all land
        // between 46.4 s and 46.6 s.
        Engine.Run(46.4f);
        Assert.Equal("test", SceneManager.GetActiveScene().name);
        Engine.Run(0.2f);
        Assert.True(roll.fade.GetBool("Fade"));
        Assert.Equal(0, PlayerPrefs.GetInt("ResetPosition"));
        Assert.Equal("000_mainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AudioFadesInToTheNormalSnapshotOnTheFirstFrame()
    {
        fadeIn fade = new GameObject("fadeIn").AddComponent<fadeIn>();
        (fade.silent, fade.normal) = (new AudioMixerSnapshot { name = "Silent" }, new AudioMixerSnapshot { name = "Normal" });

        Assert.Contains("snapshot 'Normal' over 3 s", Output(() => Engine.Frame(1f / 60)));
    }
}
