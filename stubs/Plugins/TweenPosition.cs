// Stand-in for the tween plug-in's TweenPosition: enabling it starts the slide, which the renderer
// would draw; here it only logs that the slide started.
using UnityEngine;

public class TweenPosition : MonoBehaviour {

	void OnEnable () {
		Debug.Log("[tween] " + name + " slides out");
	}
}
