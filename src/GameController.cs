/*
 * Holds the player's current robot, mission and level choices across scenes, and keeps per-mission
 * level progress in PlayerPrefs. The menu screens read GetUnlockLevels to decide which levels can
 * be played. SetUnlockLevels moves progress forward only when the level just played is the newest
 * one reached.
 */
using UnityEngine;
public class GameController : Singleton<GameController> {
    public int SelectedRobot = 0;
	 public int SelectedMission = 1;
	 public int   SelectedLevel = 1;
    public SoundController soundController;
    public bool isGameCompleted = false;
    public int cameFromLevelCompleted = 0;

	public KS_Controller _controller;
	public KS_GamePlayController _GamePlayController;
	public Smooth_Follow smoothFollow;

    public void MissionUnLock(){
		if (Singleton<GameController>.Instance.SelectedMission ==1) {
			PlayerPrefs.SetInt("Mission_1", 0);
		}else if (Singleton<GameController>.Instance.SelectedMission==2){
            
            PlayerPrefs.SetInt("Mission_2", 0);
        }
	}


	
	public int  GetUnlockLevels(){
		// The key is the mission number plus an underscore, for example "2_". A mission that has
		// never been saved reports 1 unlocked level.
		int lockLevel= PlayerPrefs.GetInt(SelectedMission + "_", 1);
        print("levels unlock :" + lockLevel);
        return lockLevel;
	}

	public void SetUnlockLevels(){
		// Replaying an older level changes nothing. With 3 unlocked, finishing level 3 saves 4,
		// and the count stops at 10.
		if(SelectedLevel == GetUnlockLevels()){
            int unlock = GetUnlockLevels();
            if (unlock != 10)
            {
                unlock++;
                PlayerPrefs.SetInt(SelectedMission + "_", unlock);
                print("Total Levels Unlock = " + GetUnlockLevels());
            }
		}
	}



}
