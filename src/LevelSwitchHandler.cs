/*
 * Places the player at a mission's starting point and pauses and resumes player control around
 * level completion. While enabled it listens for the spawn manager's level-completed event and the
 * result screen's continue event, and it stops listening when disabled. setStartingPosition must
 * run before startMovement and onContinuePressed, since both read the start transform it stores.
 */
using UnityEngine;

public class LevelSwitchHandler : MonoBehaviour {
    public PlayerScript player;
    public HudScript hud;
    public Transform[] SADstartingPos;
    public Transform[] PABstartingPos;
    public EnemySpawnManager levelSpawnManager;
    public LevelData lvlData;

    int posNumber;
    Transform currentStartPos;

    void OnEnable () {
        if(LMC.isTestMode){
        }
        EnemySpawnManager.OnLevelCompleted += OnLevelComplete;
        LevelCompleteFailScript.OnContinuePressed += onContinuePressed;
    }

    void OnDisable(){
        EnemySpawnManager.OnLevelCompleted -= OnLevelComplete;
        LevelCompleteFailScript.OnContinuePressed -= onContinuePressed;
    }

	void Start () {
	}

    /// <summary>
    /// Picks the start point from the array for the current mission type, indexed by the level
    /// data's position number, and copies its position and rotation to the player. Any other
    /// mission type leaves the previously stored start point unchanged.
    /// </summary>
    public void setStartingPosition()
    {
        switch (LMC.currentLevelData.missionType)
        {
            case LevelData.MissionType.StandAndDeliver:
                posNumber = lvlData.SADLevelPosition;
                currentStartPos = SADstartingPos[posNumber];
                player.transform.position = currentStartPos.transform.position;
                player.transform.eulerAngles = currentStartPos.transform.eulerAngles;
                break;
            case LevelData.MissionType.PointAtoB:
                posNumber = lvlData.PABLevelPosition;
                currentStartPos = PABstartingPos[posNumber];
                player.transform.position = currentStartPos.transform.position;
                player.transform.eulerAngles = currentStartPos.transform.eulerAngles;
                break;
            default:
               //not supported mission type
                break;
        }
    }

    public void startMovement(){
        player.directStart(currentStartPos.transform.position);
        levelSpawnManager.startSpawning();
    }

    void Update()
    {
    }

    /// <summary>
    /// Turns off player control before the HUD shows completion; onContinuePressed turns it back
    /// on.
    /// </summary>
    public void OnLevelComplete(){
        player.hideGuns();
        PreferenceManager.setLevelNumber(Constants.Selected_Level);
        player.controlScript.enabled = false;
        hud.lvlComplete();
    }

    public void onContinuePressed(){
        Constants.reset();
        currentStartPos.gameObject.SetActive(false);
        player.controlScript.enabled = true;
    }


}
