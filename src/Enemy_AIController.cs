using UnityEngine;

public enum ENEMY_STATE { IDLE, ATTACK, DEAD }

/// <summary>
/// An enemy turns to attack once the player hits it, and acts no more once dead.
/// </summary>
public class Enemy_AIController : MonoBehaviour {

	public ENEMY_STATE states = ENEMY_STATE.IDLE;
	public bool PlayerAttacking;

	void Update () {
		if (states == ENEMY_STATE.DEAD) {
			return;
		}
		if (PlayerAttacking) {
			states = ENEMY_STATE.ATTACK;
		}
	}

	public void Dead () {
		states = ENEMY_STATE.DEAD;
		PlayerAttacking = false;
	}
}
