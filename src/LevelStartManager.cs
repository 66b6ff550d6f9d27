using UnityEngine;

/// <summary>
/// What the level's start message shows: where the start camera looks from, and the texts.
/// </summary>
public class LevelStartManager : MonoBehaviour {

	public GameObject FollowObject;
	public Vector3 Offset;
	public GameObject ObjectToEnable;
	public string Title;
	public string Message;
	public string Hint;
}
