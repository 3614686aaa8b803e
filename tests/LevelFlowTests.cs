/*
 * Drives whole missions through the level's scripts. Each test builds or starts a level, kills
 * enemies or hurts the player, then steps the engine to check the result screen, saved
 * preferences, rewards and scene loads. The checked values are static, so every test begins from
 * Game.Reset or Game.Start. Scene changes go through LoadingScene first and reach the target one
 * Engine.Step later.
 */
using UnityEngine;
using Xunit;

public class LevelFlowTests {
    [Fact]
    public void MissionStartPlacesThePlayerOnTheMissionTypesStartPointAndSpawnsTheEnemies () {
        Game.Reset();
        Level level = Level.Build();
        // The default mission type puts the player at height 10. Switching to PointAtoB moves it
        // to that type's start point, at z 20 and yaw 30.
        level.switchHandler.setStartingPosition();
        Assert.Equal(10f, level.player.transform.position.y);
        level.data.missionType = LevelData.MissionType.PointAtoB;
        level.switchHandler.setStartingPosition();
        Assert.Equal(20f, level.player.transform.position.z);
        Assert.Equal(30f, level.player.transform.eulerAngles.y, 3);
        Assert.False(level.spawnManager.enemies[0].activeSelf);

        // startMovement activates every enemy and leaves the player where the start point put it.
        level.switchHandler.startMovement();
        Assert.True(Constants.BeginPressed);
        Assert.Equal(20f, level.player.transform.position.z);
        Assert.All(level.spawnManager.enemies, enemy => Assert.True(enemy.activeSelf));
        // The count is 2 although the list has at least three entries, as enemies[2] in the next
        // test shows. There, killing entries 0 and 2 leaves the level open and entry 1 ends it.
        Assert.Equal(2, LMC.g_enemyUnitsRemaining);
    }

    [Fact]
    public void TheLastEnemysDeathCompletesTheLevel () {
        Level level = Game.Start();
        // The gun is fetched before the kills, since the win hides it.
        GameObject gun = level.player.GetComponent<GunHanddle>().CurrentGun;
        Game.Kill(level.spawnManager.enemies[0]);
        Game.Kill(level.spawnManager.enemies[2]);
        Assert.False(level.resultScreen.gameObject.activeSelf);

        Game.Kill(level.spawnManager.enemies[1]);
        Assert.False(gun.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("LEVEL_NUMBER", 0));
        Assert.False(level.player.controlScript.enabled);
        Assert.True(level.resultScreen.gameObject.activeSelf);
    }

    [Fact]
    public void ContinueResetsTheMissionHidesTheStartPointAndGivesBackControl () {
        Level level = Game.Start();
        level.player.controlScript.enabled = false;
        level.continueButton.OnContinue();
        Assert.False(Constants.BeginPressed);
        Assert.False(level.switchHandler.SADstartingPos[0].gameObject.activeSelf);
        Assert.True(level.player.controlScript.enabled);
    }

    [Fact]
    public void AWinShowsCountsUpAndPaysTheTimeAndAccuracyBonus () {
        Level level = Game.Start();
        LevelWinFail screen = level.resultScreen;
        // A thousand frames pass before the win so the time bonus is earned. The two shots and the
        // true passed to Game.Kill give the accuracy and the one head shot read below.
        Engine.Step(1000);
        level.hud.OnFire();
        level.hud.OnFire();
        Game.Kill(level.spawnManager.enemies[0], true);
        Game.Kill(level.spawnManager.enemies[1]);

        Assert.True(screen.WinTitle.activeSelf);
        Assert.False(screen.LoseTitle.activeSelf);
        Assert.True(screen.WinContextComponents[0].gameObject.activeSelf);
        Assert.False(screen.FailContextComponents[0].gameObject.activeSelf);
        Assert.False(screen.MenuButton.activeSelf);
        Assert.True(Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial());
        Assert.Equal(60, PreferenceManager.getLeaderBoardScore());
        Assert.True(PlayerPrefs.HasKey("LATEST_LEVEL"));
        Assert.False(PreferenceManager.GetHasFinishedLevel(1));

        // Finishing the level, the cash and the XP come one frame after the result screen appears.
        Engine.Step();
        Assert.True(PreferenceManager.GetHasFinishedLevel(1));
        Assert.Equal(60, Game.Cash);
        Assert.Equal(20, PreferenceManager.getXP());
        Assert.True(screen.bgscreenWin.activeSelf);
        // 350 frames are enough for both panels to finish sliding to local y 0.
        Engine.Step(350);
        Assert.Equal(0f, screen.MainScreen.transform.localPosition.y);
        Assert.Equal(0f, screen.BottomArea.transform.localPosition.y);
        // The 60 paid is the time bonus 50 plus the accuracy 10, while CashReward reads 500.
        Assert.Equal(new[] { "500", "50", "10", "1", "60", "1" }, new[] { screen.CashReward.text, screen.TimeBonusText.text,
            screen.AccuracyText.text, screen.HeadShots.text, screen.TotalReward.text, screen.TotalRewardGems.text });
    }

    [Fact]
    public void ALossShowsTheFailLayoutWithNoRewards () {
        Level level = Game.Start();
        LevelWinFail screen = level.resultScreen;
        // Taking 60 damage leaves the mission running. The second 60 makes 120 in all and ends it
        // as lost.
        level.player.DamageHealth(60f);
        Assert.False(screen.gameObject.activeSelf);
        level.player.DamageHealth(60f);

        Assert.True(Constants.isGameOver && Constants.LevelFail);
        Assert.True(screen.LoseTitle.activeSelf);
        Assert.False(screen.WinTitle.activeSelf);
        Assert.True(screen.FailContextComponents[0].gameObject.activeSelf);
        Assert.False(screen.WinContextComponents[0].gameObject.activeSelf);
        Assert.Equal("0", screen.CashReward.text);
        Assert.Equal("0", screen.TotalReward.text);
        Assert.Equal(2, Constants.Level_XP);
        // The main panel is still at y -600 after 45 frames and in place at 0 after 90.
        Engine.Step(45);
        Assert.Equal(-600f, screen.MainScreen.transform.localPosition.y);
        Engine.Step(45);
        Assert.Equal(0f, screen.MainScreen.transform.localPosition.y);
        Assert.True(screen.bgscreenFail.activeSelf);
        Assert.False(PreferenceManager.GetHasFinishedLevel(1));
        Assert.Equal(0, PreferenceManager.getXP());

        // After a loss the rewarded video pays nothing, so the cash stays 0.
        screen.OnRewardedVideoButton();
        Assert.Equal(0, Game.Cash);
    }

    [Fact]
    public void RetrySpendsEnergyAndLoadsTheSameLevelThroughTheLoadingScene () {
        Level level = Game.Start();
        level.player.DamageHealth(100f);
        level.resultScreen.OnRetry();
        // A retry spends one unit of energy, leaving 4.
        Assert.Equal(4, EnergyManager.EnergyValue);
        Assert.Equal("Level1", SwitchScreenScript.Target);
        Assert.Equal("LoadingScene", Application.loadedLevelName);

        // One frame later the loading scene hands over to the target, and a new Level replaces the
        // old one.
        Engine.Step();
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.NotSame(level, Level.Current);
        Assert.Equal(1, Constants.Selected_Level);
    }

    [Fact]
    public void RetryWithoutEnergyGoesOnAsNext () {
        Level level = Game.Start();
        // Five uses empty the energy, so OnRetry has none to spend and, like Next, moves
        // Selected_Level from 1 to 2.
        for (int i = 0; i < 5; i++) {
            EnergyManager.UseEnergy();
        }
        level.resultScreen.OnRetry();
        Assert.Equal(0, EnergyManager.EnergyValue);
        Assert.Equal(2, Constants.Selected_Level);
        Assert.Equal("LoadingScene", Application.loadedLevelName);
    }

    [Fact]
    public void NextLoadsTheLevelsUpToLevelThreeThenTheMenu () {
        Level level = Game.Start();
        // From 2, Next loads Level2 and moves to 3. From 3 it loads the menu and leaves the number
        // at 3.
        Constants.Selected_Level = 2;
        level.resultScreen.OnNext();
        Assert.Equal("Level2", SwitchScreenScript.Target);
        Assert.Equal(3, Constants.Selected_Level);
        Engine.Step();
        Assert.Equal("Level2", Application.loadedLevelName);

        Level.Current.resultScreen.OnNext();
        Assert.Equal("Menu", SwitchScreenScript.Target);
        Assert.Equal(3, Constants.Selected_Level);
        Engine.Step();
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void MainMenuLoadsTheMenuAndShowsItsItems () {
        Level level = Game.Start();
        MainMenuManager menu = new GameObject("Main menu").AddComponent<MainMenuManager>();
        // DontDestroyOnLoad keeps the menu and its child item through the scene change checked
        // below.
        Object.DontDestroyOnLoad(menu);
        GameObject item = Level.Make("Play button", menu.transform);
        item.SetActive(false);
        menu.menuItems = new[] { item };

        // OnMainMenu shows the menu items at once, a frame before the menu scene is loaded.
        level.resultScreen.OnMainMenu();
        Assert.Equal("Menu", SwitchScreenScript.Target);
        Assert.True(item.activeSelf);
        Engine.Step();
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void TheRewardedVideoShowsWhileAnAdIsLoadedAndPaysTheComputedReward () {
        Level level = Game.Start();
        Engine.Step(1000);
        Game.Kill(level.spawnManager.enemies[0]);
        Game.Kill(level.spawnManager.enemies[1]);
        // The extra frame lets the win pay out before the cash is read.
        Engine.Step();
        Assert.True(level.resultScreen.rewardedADBtn.activeSelf);
        int paid = Game.Cash;

        level.resultScreen.OnRewardedVideoButton();
        // Watching the video pays the same amount again, doubling the cash.
        Assert.Equal(2 * paid, Game.Cash);
        Assert.True(TapdaqManager.IsRewardedAdLoaded);
        // The ad stays marked loaded after it is shown. Clearing the flag hides the button on the
        // next frame.
        TapdaqManager.IsRewardedAdLoaded = false;
        Engine.Step();
        Assert.False(level.resultScreen.rewardedADBtn.activeSelf);
    }
}
