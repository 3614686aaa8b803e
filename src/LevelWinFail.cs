/*
 * Runs the end-of-mission result screen. When enabled it hides gameplay objects, scores the
 * mission, records progress and analytics, and reports the result to the server. SetValues fills
 * the stat texts, chooses the win or fail widgets and starts two coroutines: one counts the
 * numbers up, the other syncs with the server. The main panels slide in only after the server
 * answers with success, and failed calls are sent again. The retry, next and menu buttons clear
 * the shared Constants counters and route through the loading scene by setting
 * SwitchScreenScript.Target.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI; 
using Newtonsoft.Json; 

public class LevelWinFail : MonoBehaviour {

	//This buffer time ensures that th results are not shown as soon as game over as it may not give a crappy impression to the player
	private float waitTime = 4f;

	public AnimateTweenUsingPositionArray MainScreen;
	public AnimateTweenUsingPositionArray BottomArea;
    public GameObject bgscreenWin;
    public GameObject bgscreenFail;
	public Text CashReward;
	public Text TimeBonusText;
	public Text AccuracyText;
	public Text HeadShots;
	public Text TotalReward;
	public Text TotalRewardGems;
	public Text Message;
	public Text totalKP;

	public GameObject WinTitle;
	public GameObject LoseTitle;
	public GameObject MenuButton;
	public GameObject HudItems;
	public GameObject GameItems;
	public GameObject rewardedADBtn;
	private int reward;
	public Text connectingScreenTxt;


	private const string TrainingLevel = "TrainingLevel";

	/// <summary>
	/// Cash paid by a rewarded video; SetValues replaces the initial 1000 with the total reward on
	/// a win and with 0 on a failure.
	/// </summary>
	int goldReward = 1000;

	public Transform[] WinContextComponents;
	public Transform[] FailContextComponents;
	public AnimateTweenUsingPositionArray retryOnlyDialouge;

	public AnimateTweenUsingPositionArray MissionCash;
	public AnimateTweenUsingPositionArray TimeBonusCash;
	public AnimateTweenUsingPositionArray AccuracyCash;
	public AnimateTweenUsingPositionArray HeadShotCash;


	Sniper3dEpisodeInfo _EpisodeInfo;
	Sniper3DEnemyHandler enemyhandler;

	float timeBonusValue;
	float AccuracyValue;

	bool IsMissionAFailure = false;

	/// <summary>
	/// Runs after OnEnable, so the mission has already been scored; it restores normal time scale,
	/// turns off the gameplay tutorial manager if one exists and requests the level-end ad and a
	/// cross-promotion.
	/// </summary>
	void Start(){
        Time.timeScale = 1f;
        _EpisodeInfo = FindObjectOfType<Sniper3dEpisodeInfo>();
		if (FindObjectOfType<Sniper3DGameplayTutorialManager> ()) {
			FindObjectOfType<Sniper3DGameplayTutorialManager> ().gameObject.SetActive (false);
		}
		Constants.missionEnded = true;
		NORRELIATapdaqHandler.Instance.ShowLevelEndAd ();
		NORRELIATapdaqHandler.Instance.ShowCrossPromotionOnNoInventory (Constants.Selected_Level);
	}

	/// <summary>
	/// Polls every frame, so the rewarded-video button shows only while a rewarded ad is loaded.
	/// </summary>
	void Update(){
		if(!TapdaqManager.IsRewardedAdLoaded){
			rewardedADBtn.SetActive (false);
		}
		else {
			rewardedADBtn.SetActive (true);
		}
	}
    void OnEnable () {
		// Looked up here rather than in Start, because SetValues below reads its enemy count and
		// OnEnable runs before Start.
		enemyhandler = FindObjectOfType<Sniper3DEnemyHandler> ();
		Constants.Current_Scene = Constants.Android_Scene.LEVELFAILCOMPLETE;
		if (Constants.shouldShowPromoWeapon && !Constants.hasPlayedWithPromo) {
			Constants.hasPlayedWithPromo = true;
		}
		Methods.resumeGame ();
        // Counts one hunt each time the screen is enabled; SetValues submits this count to Play
        // Services at its end.
        PreferenceManager.setHuntsNumber(PreferenceManager.getHuntsNumber() + 1);
        HudItems.SetActive(false);
        GameItems.SetActive(false);
		Constants.BeginPressed = false;
		SetValues ();
		if (Constants.isGameOver) {

            if(Constants.isDeadByBite)
            {
                Constants.isDeadByBite = false;
                waitTime = 0;
            }
            else
            {
                waitTime = 0;
            }
            Invoke("ShowLevelWinFail",waitTime);
		} else {
			
		}
    }


	void ShowLevelWinFail()
	{
	}
    void ShowAd(){
		 Debug.Log("Mopub show request to admanager");
		NORRELIATapdaqHandler.Instance.ShowAd ();
    }


    /// <summary>
    /// Clears the per-mission counters and routes to the menu through the loading scene; the flags
    /// tell the menu whether the player comes from an unfinished tutorial or, when the
    /// suggestion-screen or promo flag is set, from gameplay.
    /// </summary>
    public void OnMainMenu(){
        Constants.isComingFromLevels = true;
		ShowAd ();
		Constants.reset();
        Constants.Total_Dragons = 0;
        Constants.KIll_count_dragons = 0;
        Constants.WingShots = 0;
        Constants.HeadShots = 0;
		if (!PreferenceManager.getGameTutorialShowin ()) {
			Constants.isComingFromTutorial = true;
		}
        else if(Constants.shoulShowSuggestionScreen || Constants.hasPlayedWithPromo){
            Constants.isComingFromGameplay = true;
        }
		Constants.AppendIfContainsAndLog (ref Constants.EventFlowString2, ":Menu", ":Play");
        SwitchScreenScript.Target = "Menu";
		Application.LoadLevel("LoadingScene");
		SingeltonBase<MainMenuManager>.Instance.LoadMenuItems ();
    }

    public void RestartMission(){
        OnRetry();
    }
    /// <summary>
    /// Replays the current scene only after the server accepts a mission start; energy is spent
    /// only on that success. Lacking energy, whether found locally or reported by the server, sends
    /// the player on through OnNext instead.
    /// </summary>
    public void OnRetry(){
        ShowAd();
		Constants.reset();
        Constants.Total_Dragons = 0;
        Constants.KIll_count_dragons = 0;
        Constants.WingShots = 0;
        Constants.HeadShots = 0;
		// Keeps repeated retries from adding the retry marker to the event flow more than once.
		if (!Constants.EventFlowString.Contains ("Retry")) {
			Constants.AppendIfContainsAndLog (ref Constants.EventFlowString, ":Retry", "FreeDialogue");
		}
		if (EnergyManager.HasEnoughEnergyToPlay ()) {
			ServerCallHandler.SyncMissionStart (this, EnergyManager.EnergyValue, HealthManager.HealthValue, 3f, 
				1, Constants.Selected_Level, (code, msg) => {
				switch (code) {
				case ServerConstants.ResponceStatusCodes.Success:
					EnergyManager.UseEnergy ();
					Constants.Bullet_Fired = 0;
					SwitchScreenScript.Target = Application.loadedLevelName;
					Application.LoadLevel ("LoadingScene");
					break;
				case ServerConstants.ResponceStatusCodes.NotEnoughEnergy:
					OnNext ();
					break;
				default:
					// Any other response code leaves the result screen up, so the player can tap
					// retry again.
					break;
				}
			
			});
		} else {
			OnNext ();
		}

    }

    void OnMoreGames(){
    }

	public void OnRewardedVideoButton(){

		TapdaqManager.Instance.ShowRewardedVideo (AddReward);

	}

	/// <summary>
	/// Pays goldReward as cash when the video reward callback fires, then loads another rewarded ad
	/// so Update can show the button again; the reward type argument is not read.
	/// </summary>
	void AddReward(Tapdaq.TDVideoReward type){
		Constants.incrementPlayerCash (goldReward);
		TapdaqManager.Instance.LoadAd (AdTypes.Rewarded);
	}

    public void OnNext(){
        Constants.isComingFromLevels = true;
		GAManager.Instance.LogDesignEvent ("Mission" + Constants.Selected_Level.ToString () + ":Victory:Next");

        ShowAd();
		Constants.reset();
        Constants.Total_Dragons = 0;
        Constants.KIll_count_dragons = 0;
        Constants.WingShots = 0;
        Constants.HeadShots = 0;
		if (!PreferenceManager.getGameTutorialShowin ()) {
			Constants.isComingFromTutorial = true;
		}
        else {
            Constants.isComingFromGameplay = true;
        }
        Constants.AppendIfContainsAndLog (ref Constants.EventTutorialFinish, ":Next", "TutorialComplete");
        Constants.AppendIfContainsAndLog (ref Constants.EventFlowString2, ":Next", ":Play");

        // The target scene name is built before the increment, e.g. level 1 sets Target to
        // "Level1" and then Selected_Level to 2; levels above 2 go back to the menu.
        if (Constants.Selected_Level <= 2 ){
            SwitchScreenScript.Target = "Level" + Constants.Selected_Level;
            Constants.Selected_Level++;
        
        }
        else{
            SwitchScreenScript.Target = "Menu";
            
        }
		Application.LoadLevel ("LoadingScene");
		SingeltonBase<MainMenuManager>.Instance.LoadMenuItems ();
    }
	
	void setMissionDetails(Sniper3DLevelData data){
		Constants.MissionTitle = data.Title;
		Constants.Objective = data.Objective;
		Constants.Target = data.Target;
		Constants.Intel = data.Intel;
		Constants.WinMessage = data.WinCaseMessage;
		Constants.FailMessage = data.FailCaseMessage;
		Constants.CashReward = data.CashCost;
		Constants.Level_Message = data.Message1; 
		Constants.Level_XP = data.MinimumXP;
		Constants.CurrentLevelRequiresSniper = true;
	}

	/// <summary>
	/// Scores the finished mission while the screen is enabling, after enemyhandler has been found.
	/// The order matters: the tutorial check reads the tutorial flags before they are set, and the
	/// finished-level check reads progress before the server sync can mark the level finished.
	/// </summary>
	void SetValues(){
        int cash = Constants.getLevelCash();
		int gold = Constants.HeadShots;
		int killPts;


		float time = SingeltonBase<GameManager>.Instance.getMissionCompleteTime ();
		float BulletsFired = SingeltonBase<GameManager>.Instance.getBulletsFired ();
		// Rewards quick finishes within 10 to 100: 25 s gives 40, 5 s gives 200 and clamps to 100,
		// and 200 s gives 5 and clamps to 10. A time of 0 divides to infinity and clamps to 100.
		timeBonusValue = Mathf.Clamp (Mathf.Round (1000/time), 10, 100);

		// Enemies per bullet times ten, e.g. 6 enemies with 20 bullets gives 3. With enemies
		// present but zero bullets fired the result is infinity, which the over-1000 check on the
		// win path turns into 0.
		AccuracyValue = Mathf.Round(enemyhandler.totalEnemies/BulletsFired * 10);

		// Only scenes whose name contains TrainingLevel send a kill point to the server.
		if (Application.loadedLevelName.Contains( TrainingLevel)) {
            killPts = 1;
		} else {
			killPts = 0;
		}
        int xp = Constants.getLevelKP();

		if (xp == 0) {
			IsMissionAFailure = true;
		}

		bool shouldntShowMenuBut = false;

        // True only on a tutorial level whose tutorial flag is still unset, and it hides the menu
        // button on the win screen. The flags are set just below, so the button is hidden only on
        // the first pass through each tutorial.
        if ((Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomShootTutorialNum &&
             !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial()) || (Constants.Selected_Level ==
                                                                                       Sniper3DGameplayTutorialManager.ZoomInShootTutorialNum
                                                                                       && !Sniper3DTutorialPreferenceManager.
                                                                                       GetHasBeenThroughGamePlayTutorial2()) ||
            (Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum &&
             !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3()))
        {
            shouldntShowMenuBut = true;
        }
        else if (Constants.Selected_Level - 1 >= 3)
        {
            shouldntShowMenuBut = false;
        }

        if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomInShootTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2())
        {
            Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial2(true);
        }
        if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
        {
            Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial3(true);
        }
        if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomShootTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
        {
            Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial(true);
        }
        // A level already finished earns no XP on replay; a first win stores the latest level
        // instead.
        if (PreferenceManager.GetHasFinishedLevel(Constants.Selected_Level))
        {
            xp = 0;
        }
        else
        {
            if (!Constants.isGameOver)
            {
                PreferenceManager.setLatestLevel(SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel);
            }
        }

        Debug.Log ("Cash : "+ cash);
		Debug.Log ("Gold : "+ gold);
		Debug.Log ("KillPoints : "+ killPts);


        if (Constants.isGameOver)
        {
            foreach (Transform i in WinContextComponents)
            {
                i.gameObject.SetActive(false);
            }
            foreach (Transform i in FailContextComponents)
            {
                i.gameObject.SetActive(true);
            }
            // Analytics events are sent only for non-negative level numbers.
            if (Constants.Selected_Level >= 0)
            {
                GAManager.Instance.LogDesignEvent("Mission" + Constants.Selected_Level.ToString() + ":Failure");
                GAManager.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail, "CartoonEnv", "Fail", "Mission" + Constants.Selected_Level, 0);
            }
            Constants.shoulShowSuggestionScreen = true;


            LoseTitle.SetActive(true);
            WinTitle.SetActive(false);

            reward = cash;
            // Even a failed mission sets Level_XP from the level cash, e.g. 2000 cash gives 10.
            Constants.Level_XP = (int)((reward) * 0.005f);
        }
        else
        {
            if (Constants.Selected_Level >= 0)
            {
                GAManager.Instance.LogDesignEvent("Mission" + Constants.Selected_Level.ToString() + ":Success");
                GAManager.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "CartoonEnv", "Success", "Mission" + Constants.Selected_Level, 0);
            }
            LoseTitle.SetActive(false);
            WinTitle.SetActive(true);
            MenuButton.SetActive(true);
            if (shouldntShowMenuBut)
            {
                MenuButton.SetActive(false);
            }
            else
            {
                MenuButton.SetActive(true);
            }
            foreach (Transform i in WinContextComponents)
            {
                i.gameObject.SetActive(true);
            }
            foreach (Transform i in FailContextComponents)
            {
                i.gameObject.SetActive(false);
            }
            Constants.shoulShowSuggestionScreen = false;
            // Missions and Endless levels advance the selected level; Boss and Endless levels also
            // record a status of 1, and Endless marks its tutorial as seen.
            if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions ||
                SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless)
            {
                SingeltonBase<LevelInfoManager>.Instance.IncrementSelectedLevel();
            }
            if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
            {
                SingeltonBase<LevelInfoManager>.Instance.PrevBossMissionStatus = 1;
            }
            else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless)
            {
                SingeltonBase<LevelInfoManager>.Instance.PrevEndlessMissionStatus = 1;
                Sniper3DTutorialPreferenceManager.SetHasBeenThroughEndlessTutorial(true);
            }
        }

		int _totalReward = 0;
        // A loss zeroes every reward, including goldReward, so the rewarded video then pays
        // nothing.
        if (Constants.isGameOver)
        {
            CashReward.text = "0";
            HeadShots.text = "0";

            TotalReward.text = "0";
            TotalRewardGems.text = "0";

            xp = 0;
            cash = 0;
            gold = 0;
            CashReward.text = cash.ToString();
            goldReward = 0;

        }
        else
        {
            CashReward.text = cash.ToString();
            TimeBonusText.text = timeBonusValue.ToString();

            if (AccuracyValue > 1000)
                AccuracyValue = 0;
            AccuracyText.text = AccuracyValue.ToString();
            HeadShots.text = Constants.HeadShots.ToString();

            cash += (Constants.HeadShots * 10);

            // The total reward is the rounded sum of the two bonuses, e.g. 40 + 3 = 43; it is
            // shown, paid by the rewarded video, added to the leaderboard and sent to the server
            // as cash.
            _totalReward = System.Convert.ToInt32(Mathf.Round(timeBonusValue + AccuracyValue));

            TotalReward.text = _totalReward.ToString();
            TotalRewardGems.text = gold.ToString();

            goldReward = _totalReward;

        }

        StartCoroutine(AnimateStats());
    
        Constants.AppendIfContainsAndLog (ref Constants.EventTutorialFinish, ":LoadingStart", "TutorialComplete");
        Constants.AppendIfContainsAndLog (ref Constants.EventFlowString2, ":Result", ":Play");

        // The leaderboard score accumulates: the stored score plus this mission's total reward is
        // submitted and then saved back, so a loss submits the unchanged score again.
        int _leaderBoardScore = PreferenceManager.getLeaderBoardScore() + _totalReward;
        SingeltonBase<LeaderBoardManager>.Instance.OnAddScoreToLeaderBorad(_leaderBoardScore);

        // won is the negation of isGameOver; the headshot count goes to the server as gold.
        StartCoroutine (ServerCallMissionComplete (_totalReward, gold, killPts, xp, !Constants.isGameOver));

        PreferenceManager.setLeaderBoardScore(_leaderBoardScore);

        PlayServicesManager.SubmitScoreXP(PreferenceManager.getXP());
        PlayServicesManager.SubmitScoreKILLS(PreferenceManager.getKillShots());
        PlayServicesManager.SubmitScoreHUNTS(PreferenceManager.getHuntsNumber());
    }

    /// <summary>
    /// Hides the six stat texts, waits two seconds, then reveals the four stat lines a quarter
    /// second apart, each counted up from 0 to the value SetValues wrote. Every text must hold an
    /// integer string when read, since Convert.ToInt32 throws otherwise.
    /// </summary>
    IEnumerator AnimateStats()
    {

        CashReward.gameObject.SetActive(false);
        TimeBonusText.gameObject.SetActive(false);
        AccuracyText.gameObject.SetActive(false);
        HeadShots.gameObject.SetActive(false);
        TotalReward.gameObject.SetActive(false);
        TotalRewardGems.gameObject.SetActive(false);

        yield return new WaitForSeconds(2);

        CashReward.gameObject.SetActive(true);
        Constants.AnimateText(this, CashReward, 0, System.Convert.ToInt32(CashReward.text), 0.2f);

        yield return new WaitForSeconds(0.25f);

        TimeBonusText.gameObject.SetActive(true);
        Constants.AnimateText(this, TimeBonusText, 0, System.Convert.ToInt32(TimeBonusText.text), 0.2f);

        yield return new WaitForSeconds(0.25f);

        AccuracyText.gameObject.SetActive(true);
        Constants.AnimateText(this, AccuracyText, 0, System.Convert.ToInt32(AccuracyText.text), 0.2f);



        yield return new WaitForSeconds(0.25f);

        HeadShots.gameObject.SetActive(true);
        Constants.AnimateText(this, HeadShots, 0, System.Convert.ToInt32(HeadShots.text), 0.2f);

        yield return new WaitForSeconds(0.25f);
        yield return new WaitForSeconds(0.25f);
        int total = System.Convert.ToInt32(TotalReward.text);
        // Resets the totals to 0 before the tween chain rebuilds TotalReward, first from the time
        // bonus and then by adding accuracy, with each step starting when the previous tween
        // finishes.
        TotalReward.text = "0";
        TotalRewardGems.text = "0";
        TotalReward.gameObject.SetActive(true);
        TotalRewardGems.gameObject.SetActive(true);
        TimeBonusCash.MoveToPostion(0, true, 1f, () =>
        {

            Constants.AnimateText(this, TotalReward, 0, System.Convert.ToInt32(TimeBonusText.text), 0.2f);
            AccuracyCash.MoveToPostion(0, true, 1f, () =>
            {
                Constants.AnimateText(this, TotalReward, System.Convert.ToInt32(TimeBonusText.text), System.Convert.ToInt32(TimeBonusText.text) + System.Convert.ToInt32(AccuracyText.text), 0.2f);
                // The headshot tween and the gem count-up run only when at least one headshot was
                // shown.
                if (HeadShots.text != "0") 
                {
                    HeadShotCash.MoveToPostion(0, true, 0.3f, () =>
                    {
                        
                        Constants.AnimateText(this, TotalRewardGems, 0, System.Convert.ToInt32(HeadShots.text), 0.2f);
                    });
                }

            });
        });
    }



	//This function handles the saving values to server
	IEnumerator ServerCallMissionComplete(int cashToGive, int goldToGive, int killPointsToGive, int xpToGive, bool won){
		// On a loss this waits one second and then waitTime minus one; OnEnable has set waitTime
		// to 0 by then, so the second wait adds no further delay. A win waits a single frame.
		// Every retry goes through this wait again.
		if (Constants.isGameOver) {
			yield return new WaitForSeconds (1);
			yield return new WaitForSeconds (waitTime - 1);
		} else {
			yield return null;
		}
		Constants.AppendIfContainsAndLog (ref Constants.EventTutorialFinish, ":CallSent", "TutorialComplete");
		ServerCallHandler.SyncMissionComplete (this, EnergyManager.EnergyValue, HealthManager.HealthValue, 3f,
			killPointsToGive, xpToGive, goldToGive, cashToGive, 1, Constants.Selected_Level, (code, msg) => {
			switch (code) {
			case ServerConstants.ResponceStatusCodes.Success:
				Constants.AppendIfContainsAndLog (ref Constants.EventTutorialFinish, ":CallReceiveSuccess", "TutorialComplete");
				// Only a server-confirmed win marks the level finished, which makes later replays
				// earn no XP in SetValues.
				if (won) {
					PreferenceManager.SetHasFinishedLevel (Constants.Selected_Level, true);
				} else if (Constants.discountedWeaponInfo!=null && !Constants.getIsGunUnLocked (Constants.discountedWeaponInfo.id) &&
					Constants.CachedServerData_GangBO.experiencePoints >= 11 && PreferenceManager.getIsPromoShown () && !PreferenceManager.getIsPromoShownTwice()) {
					// On a loss the promo weapon is offered again only when the discounted weapon
					// is still locked, the player has at least 11 experience points, and the promo
					// was shown once but not twice; the preference changes then stop it from
					// repeating.
					Constants.shouldShowPromoWeapon = true;
					PreferenceManager.resetIsPromoShown ();
					PreferenceManager.setIsPromoShownTwice ();
					if(retryOnlyDialouge!=null){
						Constants.EventFlowString += ":FreeDialogue";
						Constants.ReportEventFlowString ();
						retryOnlyDialouge.MoveToPostion (0);
					}
				}
				// The result panels slide in only after a successful sync, so a server that keeps
				// failing leaves them hidden.
				BottomArea.MoveToPostion (0,false, 0.2f);
				MainScreen.MoveToPostion (0,false, 0.6f);

                if (Constants.isGameOver)
                {
                    bgscreenFail.SetActive(true);
                    bgscreenWin.SetActive(false);
                }
                else
                {
                    bgscreenWin.SetActive(true);
                    bgscreenFail.SetActive(false);
                }
                Constants.AppendIfContainsAndLog (ref Constants.EventTutorialFinish, ":LoadingEnd", "TutorialComplete");
				break;
			default:
				Constants.AppendIfContainsAndLog (ref Constants.EventTutorialFinish, ":CallFail", "TutorialComplete");
				// A failed call is sent again after the call's 3 s timeout, until the server succeeds.
				StartCoroutine (RetryMissionComplete (cashToGive, goldToGive, killPointsToGive, xpToGive, won));
				break;
			}

		});
    }

	/// <summary>
	/// Waits three seconds and starts a fresh sync with the same values; on a loss the fresh call
	/// also waits its one second first, so retries come about four seconds apart.
	/// </summary>
	IEnumerator RetryMissionComplete(int cashToGive, int goldToGive, int killPointsToGive, int xpToGive, bool won){
		yield return new WaitForSeconds (3);
		StartCoroutine (ServerCallMissionComplete (cashToGive, goldToGive, killPointsToGive, xpToGive, won));
	}
}
