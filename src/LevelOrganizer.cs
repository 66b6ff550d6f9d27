using UnityEngine;

/// <summary>
/// Spawns the level's enemies. It stays disabled until the start message closes.
/// </summary>
public class LevelOrganizer : MonoBehaviour {

	public GameObject enemyPrefab;
	public Transform[] doorSpawnPoints;

	public void InstantiateEnmey (int doorID) {
		Instantiate(enemyPrefab, doorSpawnPoints[doorID].position, Quaternion.identity);
	}
}
