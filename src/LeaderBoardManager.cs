/*
 * Connects the leaderboard and achievement buttons to the game service manager when hasServices is
 * set. OnEnable subscribes to the connect and disconnect events, which set or clear the player
 * name. While connected, Update shows the player's small photo and name, and requests the photo
 * once through isAvatarLoaded. The show and reset actions work only when connected and otherwise
 * start a connection, so the first press connects and a later press opens the view.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderBoardManager : MonoBehaviour {

	public bool isAvatarLoaded;
	public Texture2D defaultIcon;
	public Image PlayerIcon;
	public Text PlayerName;
	public bool hasServices;
	public string LeaderBoard = "leaderboard_high_score";

	/// <summary>
	/// This is the fixed value that SubmitScore sends; nothing in this class changes it.
	/// </summary>
	int hiScore = 100;

	// Use this for initialization
	void OnEnable() {

		if (hasServices) {

			//subscribe for auth finish
			UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
			UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;

		}
	}



	void OnPlayerConnected() {
		if(UM_GameServiceManager.Instance.Player != null) {
			PlayerName.text = UM_GameServiceManager.Instance.Player.Name;	
		}
	}



	void OnPlayerDisconnected() {
		PlayerName.text = "";
	}

	public void Share(){
		IntegrationManager.Instance.Share();
	}



	void SubmitScore()
	{	
		UM_GameServiceManager.Instance.SubmitScore(LeaderBoard, hiScore);
	}



	public void ProfileAction() {
		if (hasServices) {

			ShowLeaderBoardUI();

		}
	}


	public void ShowAchievementUI() {
		if (hasServices) {
			if(UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
				UM_GameServiceManager.Instance.ShowAchievementsUI();
			} else {
				UM_GameServiceManager.Instance.Connect();
			}
		}
	}

	public void ResetAchievements() {
		if (hasServices) {
			if (UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
				UM_GameServiceManager.Instance.ResetAchievements();
			} else {
				UM_GameServiceManager.Instance.Connect();
			}
		}
	}

	public void SubmitAchievement(string ACH_ID,bool isInceamentalACH, float incValue ) {
		// Incremental achievements receive incValue; other achievements are unlocked outright and
		// incValue is ignored.
		if (isInceamentalACH) {
			UM_GameServiceManager.Instance.IncrementAchievement(ACH_ID, incValue);
		} else
		{
			UM_GameServiceManager.Instance.UnlockAchievement(ACH_ID);
		}
	}

	public void ShowLeaderBoardUI() {
		if (hasServices) {
			if (UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) { 
				// Submits hiScore each time the board is opened while connected.
				SubmitScore();
				UM_GameServiceManager.Instance.ShowLeaderBoardUI(LeaderBoard);
			} else {
				UM_GameServiceManager.Instance.Connect();
			}
		}
	}
		
	//Event Functions
	private void OnScoreSubmitted(GK_LeaderboardResult result) {
		if(result.IsSucceeded) {
			// Reads the current player's all-time score among friends for the popup text.
			GK_Score score = result.Leaderboard.GetCurrentPlayerScore(GK_TimeSpan.ALL_TIME, GK_CollectionType.FRIENDS);
			
			IOSNativePopUpManager.showMessage("Leaderboard " + score.LongScore, "Score: " + score.LongScore + "\nRank:" + score.Rank);
		} 
	}
	
	private void OnAuthFinished(SA.Common.Models.Result res) {
		if(res.IsSucceeded) {
			IOSNativePopUpManager.showMessage("Player Authed ", "ID: " + GameCenterManager.Player.Id + "\nAlias: " + GameCenterManager.Player.Alias);
			
			//Loading Leaderboards Scores
			GameCenterManager.LoadLeaderboardInfo (LeaderBoard);

		} else {
			IOSNativePopUpManager.showMessage("Game Center ", "Player authentication failed");
		}
	}

	void Start () {

	}

	void Update () {
		if (hasServices) {
			if (UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
				// Creates a new sprite from the photo on every frame while the photo is set.
				if(UM_GameServiceManager.Instance.Player.SmallPhoto != null) {
					Texture2D avatar = UM_GameServiceManager.Instance.Player.SmallPhoto;
					PlayerIcon.overrideSprite = Sprite.Create(avatar,new Rect(0,0,avatar.width,avatar.height),new Vector2(0.5f,0.5f),100);
				} else if(!isAvatarLoaded) {
					// The flag is set before the request, so LoadSmallPhoto is called only once
					// per component, even if the photo never arrives.
					isAvatarLoaded = true;
					UM_GameServiceManager.Instance.Player.LoadSmallPhoto();
				}
				PlayerName.text = UM_GameServiceManager.Instance.Player.Name;
			} else {
				// Overwrites any name set by the connect event whenever the service is not
				// connected.
				PlayerName.text = "Disconnected";
			}
		}
	}
}
