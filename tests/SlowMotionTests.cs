/*
 * Checks the slow-motion cycle on a hand-built minimal scene instead of a loaded level. The
 * constructor wires the parts the manager reaches: a player with a gun and Animator, a GameManager
 * pointing at that player, a SoundManager whose SlowMo source the tests watch, and a
 * SlowMotionManager given the bar Image. Before tutorial 3, slow motion leaves the bar full. After
 * it, slow motion drains the bar and must wait for it to refill.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SlowMotionTests {
    readonly SlowMotionManager slowMotion;
    readonly Image bar;
    readonly Animator gunAnimator;
    readonly AudioSource sound;

    public SlowMotionTests () {
        Game.Reset();
        GameObject player = new GameObject("Player");
        GameObject gun = new GameObject("Gun");
        gun.transform.parent = player.transform;
        gunAnimator = gun.AddComponent<Animator>();
        player.AddComponent<GunHanddle>().CurrentGun = gun;
        new GameObject("GameManager").AddComponent<GameManager>().fpsController = player;
        SoundManager sounds = new GameObject("Sounds").AddComponent<SoundManager>();
        sound = sounds.SlowMo = sounds.gameObject.AddComponent<AudioSource>();
        bar = new GameObject("Bar").AddComponent<Image>();
        slowMotion = new GameObject("Gun slow motion").AddComponent<SlowMotionManager>();
        slowMotion.BreatherBar = bar;
        // One step lets the new components start before any test calls StartSloMo.
        Engine.Step();
    }

    [Fact]
    public void AfterItsTutorialSlowMotionDrainsTheBarThenRefillsIt () {
        Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial3(true);
        slowMotion.StartSloMo();
        // Kept so the second activation can be shown to restore the same pitch.
        float pitch = sound.pitch;
        Assert.Equal(0.1f, Time.timeScale);
        Assert.Equal(AnimatorUpdateMode.UnscaledTime, gunAnimator.updateMode);
        Assert.True(sound.isPlaying);

        // After 470 steps slow motion still holds and the bar is nearly empty. Thirty more steps
        // end it and restore normal time.
        Engine.Step(470);
        Assert.Equal(0.1f, Time.timeScale);
        Assert.InRange(bar.fillAmount, 0.01f, 0.1f);
        Engine.Step(30);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(AnimatorUpdateMode.Normal, gunAnimator.updateMode);
        Assert.InRange(bar.fillAmount, 0f, 0.1f);

        // While the bar is still refilling, StartSloMo is expected to do nothing.
        Engine.Step(450);
        slowMotion.StartSloMo();
        Assert.Equal(1f, Time.timeScale);
        // Sixty more steps bring the bar back to full within two decimals, so slow motion can
        // start again.
        Engine.Step(60);
        Assert.Equal(1f, bar.fillAmount, 2);
        slowMotion.StartSloMo();
        Assert.Equal(0.1f, Time.timeScale);
        Assert.Equal(pitch, sound.pitch, 3);
    }

    [Fact]
    public void BeforeItsTutorialSlowMotionPlaysTheSoundForTwoScaledSecondsWithoutDraining () {
        slowMotion.StartSloMo();
        Assert.Equal(0.1f, Time.timeScale);
        Assert.Equal(0.3f, sound.pitch);
        // The sound is still playing after 990 steps and has stopped by 1010, while the bar never
        // drains. Time scale is only checked again after StopSloMo.
        Engine.Step(990);
        Assert.True(sound.isPlaying);
        Assert.Equal(1f, bar.fillAmount);
        Engine.Step(20);
        Assert.False(sound.isPlaying);

        slowMotion.StopSloMo();
        Assert.Equal(1f, Time.timeScale);
    }
}
