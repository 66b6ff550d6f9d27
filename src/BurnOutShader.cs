using UnityEngine;

/// <summary>
/// Once burnedMesh is set, the mesh burns out over burnTime seconds and the object is then hidden.
/// Drawing the burn is the renderer's.
/// </summary>
public class BurnOutShader : MonoBehaviour {

	public bool burnedMesh;
	public float burnTime = 1.5f;

	float burned;

	void Update () {
		if (burnedMesh) {
			burned += Time.deltaTime;
			if (burned >= burnTime) {
				gameObject.SetActive(false);
			}
		}
	}
}
