using UnityEngine;

public class CanvasLookAt : MonoBehaviour {

	public string tag;

	void Start () {
		// Turns the canvas every three seconds, starting after one second, rather than every
		// frame.
		InvokeRepeating("RotateThisCanvas",1,3);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void RotateThisCanvas() {

		// Falls back to the object named MainCamera when the tag is blank or no object has it.
		if( !string.IsNullOrEmpty(tag)  && GameObject.FindWithTag (tag) != null) {
			Transform cameraTranform = GameObject.FindWithTag (tag).transform;
			transform.gameObject.transform.LookAt(cameraTranform.position);
		}

		else if( GameObject.Find("MainCamera") != null) {
			Transform cameraTranform = GameObject.Find("MainCamera").transform;
			transform.gameObject.transform.LookAt(cameraTranform.position);
		}

	}
}
