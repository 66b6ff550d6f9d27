/*
 * Plays a level object's animation: the animator stays off until the first Player-tagged collider
 * enters the trigger, and animation events then call the public handlers. These spawn an enemy
 * wave after a delay, finish the level when its type matches, or grant bonus cash. A demo flag
 * makes them return early.
 */
using UnityEngine;
using System.Collections;

public class AnimationController : MonoBehaviour {

	public bool isDemoAnim = false;
	public int doorID;
	public Animator anim;
	/// <summary>
	/// Set on first player entry, so later entries never re-enable the animator.
	/// </summary>
	public bool isPlayerTrigger = false;
	[HideInInspector]
	public float waveTime;
	public Animator [] extraAnim ;
	// Use this for initialization
	void Start () {
	
	}

	void Update () 
	{
		return;
	}
	void OnTriggerEnter (Collider col)
	{
		if (!isPlayerTrigger && col.gameObject.tag.Equals ("Player")) 
		{
			anim.enabled =  true;
			isPlayerTrigger = true;
		}
	}


	IEnumerator SpawnEnemyWave ()
	{
		yield return new WaitForSeconds (waveTime);
		Singleton<GameController>.Instance._controller.levelOrganizer.InstantiateEnmey(doorID);
		StopCoroutine ("SpawnEnemyWave");
	}


	#region AnimCalls

	public void AnimationEventCall()
	{
		if(isDemoAnim){ return; }
		print ("Event call :" +doorID);
		print ("GameObject spwan name :" +this.gameObject.name);
		StartCoroutine (SpawnEnemyWave());
	}
	public void ComputerHackedEvent()
	{
		if(isDemoAnim){ return; }
		print ("Computer Hacked");
		if(Singleton<GameController>.Instance._controller.GetCurrentLevelType().Equals(KS_Controller.LevelTypes.ComputerHack))
		{
			
		Singleton<GameController>.Instance._controller.LevelCompleted();
		}

    }

	public void GiftBoxEvent()
	{
		if(isDemoAnim){ return; }
		print ("Gift");
		Singleton<GameController>.Instance._controller.SetCurrentLevelBounusCash(10);
		Singleton<GameController>.Instance._controller.ShowHintsPOpUp("You Collected 10$ Cash");
	}

	public void RescueEvent()
	{
		// Runs before the demo check, so demo objects also set Rescue; doorID must be a valid
		// index into extraAnim.
		extraAnim[doorID].SetBool("Rescue",true);
		if(isDemoAnim){ return; }
		print ("ResCue");
		if(Singleton<GameController>.Instance._controller.GetCurrentLevelType().Equals(KS_Controller.LevelTypes.Rescue))
		{
		StartCoroutine (_RescueCompleted());
		}
    }

	IEnumerator _RescueCompleted ()
	{
		// Level completion waits two seconds after the rescue event.
		yield return new WaitForSeconds (2f);

		Singleton<GameController>.Instance._controller.LevelCompleted();

		StopCoroutine ("_RescueCompleted");
	}
    #endregion
}
