/*
 * Checks two separate persisted or pooled behaviours, each test starting from Game.Reset. The
 * first covers the tutorial-progress flags of Sniper3DTutorialPreferenceManager: nine getter and
 * setter pairs are set in order, and no flag may change another. The second covers the pooling
 * extension methods, which put objects away and then replay a particle effect and a sound.
 */
using System;
using UnityEngine;
using Xunit;

public class TutorialAndPoolTests {
    public TutorialAndPoolTests () {
        Game.Reset();
    }

    [Fact]
    public void EachTutorialReadsFalseUntilSetAndFalseWhenSetBack () {
        // Each entry pairs a tutorial's getter with its own setter, so the loops can treat all
        // nine alike.
        var tutorials = new (Func<bool> get, Action<bool> set)[] {
            (Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial, Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial),
            (Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2, Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial2),
            (Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3, Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial3),
            (Sniper3DTutorialPreferenceManager.GetHasBeenThroughMenuTutorial, Sniper3DTutorialPreferenceManager.SetHasBeenThroughMenuTutorial),
            (Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorial, Sniper3DTutorialPreferenceManager.SetHasBeenThroughStoreTutorial),
            (Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorialBuyGun, Sniper3DTutorialPreferenceManager.SetHasBeenThroughStoreTutorialBuyGun),
            (Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorialHireSquad, Sniper3DTutorialPreferenceManager.SetHasBeenThroughStoreTutorialHireSquad),
            (Sniper3DTutorialPreferenceManager.GetHasBeenThroughSquadChangeTutorial, Sniper3DTutorialPreferenceManager.SetHasBeenThroughSquadChangeTutorial),
            (Sniper3DTutorialPreferenceManager.GetHasBeenThroughEndlessTutorial, Sniper3DTutorialPreferenceManager.SetHasBeenThroughEndlessTutorial),
        };
        // After setting flag i, exactly flags 0 to i must read true. That shows each setter writes
        // only its own key.
        for (int i = 0; i < tutorials.Length; i++) {
            Assert.False(tutorials[i].get());
            tutorials[i].set(true);
            for (int j = 0; j < tutorials.Length; j++) {
                Assert.Equal(j <= i, tutorials[j].get());
            }
        }
        foreach (var tutorial in tutorials) {
            tutorial.set(false);
            Assert.False(tutorial.get());
        }
        // Unlike the nine above, the movement tutorial is expected to read true even after being
        // set false.
        Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayMovementTutorial(false);
        Assert.True(Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayMovementTutorial());
    }

    [Fact]
    public void PooledObjectsArePutAwayAndPlayTheirEffectAndSound () {
        GameObject effect = new GameObject("Effect");
        ParticleSystem particles = effect.AddComponent<ParticleSystem>();
        GameObject sound = new GameObject("Sound");
        AudioSource source = sound.AddComponent<AudioSource>();

        // DestroyAPS is expected to deactivate the objects rather than destroy them, so the same
        // instances can be replayed below.
        effect.DestroyAPS();
        sound.DestroyAPS();
        Assert.False(effect.activeSelf);
        Assert.False(sound.activeSelf);

        // PlayEffect reactivates the object and emits the given 7 particles, and PlaySound starts
        // its AudioSource.
        effect.PlayEffect(7);
        sound.PlaySound();
        Assert.True(effect.activeSelf);
        Assert.Equal(7, particles.particleCount);
        Assert.True(source.isPlaying);
    }
}
