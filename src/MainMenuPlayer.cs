using UnityEngine;

public class MainMenuPlayer : MonoBehaviour {

    Animator anim;
    public int blendValue;

	// Use this for initialization
	void Awake () {
        anim = GetComponent<Animator>();
	}

    void Start () {
        anim.SetFloat("Blend", blendValue);
    }

    /// <summary>
    /// The pose is reapplied every time the object is re-enabled. blendValue is passed as a float.
    /// </summary>
    void OnEnable () {
        anim.SetFloat("Blend", blendValue);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
