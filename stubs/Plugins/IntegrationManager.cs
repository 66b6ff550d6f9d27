// Stand-in for the ad, analytics and share services behind IntegrationManager: it logs each call,
// shows no ad and grants no reward.
using UnityEngine;

public class IntegrationManager {

	public static readonly IntegrationManager Instance = new IntegrationManager();

	public void ShowUnity_SkipableVideo () { Debug.Log("[ads] skippable video: no ad shown"); }

	public void ShowUnityAds_RewardedVideo () { Debug.Log("[ads] rewarded video: no ad shown, no reward"); }

	public void ShowHeyzApp_RewardsVideo () { Debug.Log("[ads] rewards video: no ad shown, no reward"); }

	public void UpdateAnalytics (string category, string action, string label, int value) {
		Debug.Log("[analytics] " + category + " / " + action + " / " + label + " / " + value);
	}

	public void Share () { Debug.Log("[share] share sheet: nothing shared"); }
}
