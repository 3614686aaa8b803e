/*
 * Checks what a finished mission leaves on the result screen and in saved progress. Each test
 * starts a fresh level with Game.Start, which resets the engine and the game's static state and
 * then loads Level1. A test then wins with Game.Win, which kills both spawned enemies, or loses by
 * draining the player's health. The assertions read result-screen texts and buttons,
 * PreferenceManager values and LevelInfoManager state.
 */
using System;
using UnityEngine;
using Xunit;

public class ResultRuleTests {
    [Fact]
    public void ARepeatedWinGivesNoXPAndLeavesTheLatestLevel () {
        Level level = Game.Start();
        // Marking level 1 finished before the win makes this a replay, so no XP is expected and
        // LATEST_LEVEL must stay unwritten.
        PreferenceManager.SetHasFinishedLevel(1, true);
        Game.Win(level);
        // One engine step after the kills lets the win's follow-up run before the saved values are
        // read.
        Engine.Step();
        Assert.Equal(0, PreferenceManager.getXP());
        Assert.False(PlayerPrefs.HasKey("LATEST_LEVEL"));
    }

    [Fact]
    public void AFastClearGivesTheMostTimeBonusAndNoBulletsNoAccuracy () {
        Level level = Game.Start();
        // Game.Win kills through setDamage and never fires, so Bullet_Fired stays 0. Accuracy is
        // therefore 0 and the total equals the 100 time bonus.
        Engine.Step(100);
        Game.Win(level);
        Assert.Equal("100", level.resultScreen.TimeBonusText.text);
        Assert.Equal("0", level.resultScreen.AccuracyText.text);
        Assert.Equal("100", level.resultScreen.TotalReward.text);
    }

    [Fact]
    public void TheMenuButtonIsHiddenOnlyOnATutorialLevelsFirstRun () {
        // Indexed by tutorialLevel - 2, so level 2 uses the tutorial-2 getter and level 3 the
        // tutorial-3 getter.
        Func<bool>[] tutorials = { Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2, Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3 };
        for (int tutorialLevel = 2; tutorialLevel <= 3; tutorialLevel++) {
            Level level = Game.Start();
            Constants.Selected_Level = tutorialLevel;
            Game.Win(level);
            Assert.False(level.resultScreen.MenuButton.activeSelf);
            Assert.True(tutorials[tutorialLevel - 2]());
            // Level.Build and Begin restart without Game.Reset, so the tutorial flag set by the
            // first win survives. The menu button then shows.
            Level again = Level.Build();
            again.Begin();
            Game.Win(again);
            Assert.True(again.resultScreen.MenuButton.activeSelf);
        }
    }

    [Fact]
    public void ABossWinMarksTheBossMissionAndAnEndlessWinTheEndlessTutorial () {
        Level level = Game.Start();
        LevelInfoManager info = SingeltonBase<LevelInfoManager>.Instance;
        info.SelectedLevelType = LevelInfoManager.LevelType.Boss;
        Game.Win(level);
        Assert.Equal(1, info.PrevBossMissionStatus);
        Assert.Equal(0, info.SelectedSniperLevel);

        level = Game.Start();
        // Fetched again after the second Game.Start rather than reusing the reference from the
        // boss run.
        info = SingeltonBase<LevelInfoManager>.Instance;
        info.SelectedLevelType = LevelInfoManager.LevelType.Endless;
        Game.Win(level);
        Assert.Equal(1, info.PrevEndlessMissionStatus);
        // A boss win leaves SelectedSniperLevel at 0, while an endless win is expected to raise it
        // to 1.
        Assert.Equal(1, info.SelectedSniperLevel);
        Assert.True(Sniper3DTutorialPreferenceManager.GetHasBeenThroughEndlessTutorial());
    }

    [Fact]
    public void ALossOffersTheDiscountedWeaponOnceThePromoHasBeenShown () {
        Level level = Game.Start();
        Constants.discountedWeaponInfo = new WeaponInfo { id = 3 };
        Constants.CachedServerData_GangBO.experiencePoints = 11;
        // With the promo already shown once and a discounted weapon set, the loss should move the
        // promo to its shown-twice state.
        PlayerPrefs.SetInt("PROMO_SHOWN", 1);
        // 100 damage kills the player; the 90 steps give the loss flow time to reach the free
        // dialogue.
        level.player.DamageHealth(100f);
        Engine.Step(90);
        Assert.True(Constants.shouldShowPromoWeapon);
        Assert.False(PreferenceManager.getIsPromoShown());
        Assert.True(PreferenceManager.getIsPromoShownTwice());
        Assert.EndsWith(":FreeDialogue", Constants.EventFlowString);
        Assert.Equal(0f, level.resultScreen.retryOnlyDialouge.transform.localPosition.y);
    }
}
