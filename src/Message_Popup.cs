/*
 * Shows a level-start popup with a typed-out quote. On Start it stretches its rect, starts an
 * endless flicker loop and swaps the gameplay UI for the start-camera UI. It then places
 * GameObjectOn at the level start manager's follow object and types out that manager's title,
 * message and hint. Exit restores the time scale, plays the popup tween and, one second later,
 * reverses those object and UI toggles and enables the level organizer.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Message_Popup : MonoBehaviour {

    RectTransform RT;
    public Text Title, Message1, Message2;
    /// <summary>
    /// Character indexes for the two typewriter coroutines; this class only ever increments them.
    /// </summary>
    int m1_n, m2_n;
    public Image Img;
    public GameObject POPUP, GameObjectOff, GameObjectOn, GameplayUI, StartCameraUI;

	// Use this for initialization
	void Awake () {

        GameObjectOff.SetActive(false);
        GameObjectOn.SetActive(true);
        
    }

    void Start() {

        Set_Transform();
        StartCoroutine(Pop_Animation());

        GameplayUI.SetActive(false);
        StartCameraUI.SetActive(true);

        // Position is the follow object's position plus Offset, while rotation copies the follow
        // object's angles with no offset.
        GameObjectOn.transform.position = GameController.Instance._controller.GetCurrentLevelStartManager().FollowObject.transform.position + GameController.Instance._controller.GetCurrentLevelStartManager().Offset;
        GameObjectOn.transform.eulerAngles = GameController.Instance._controller.GetCurrentLevelStartManager().FollowObject.transform.eulerAngles;

        GameController.Instance._controller.GetCurrentLevelStartManager().ObjectToEnable.SetActive(true);
        string title = GameController.Instance._controller.GetCurrentLevelStartManager().Title;
        string message = GameController.Instance._controller.GetCurrentLevelStartManager().Message;
        string hint = GameController.Instance._controller.GetCurrentLevelStartManager().Hint;

        DisplayMessage(title, message, hint);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void Set_Transform () {

        RT = this.gameObject.GetComponent<RectTransform>();
        // Zero offsets make the popup fill its anchor rectangle exactly.
        RT.offsetMin = new Vector2(0.0f, 0.0f);
        RT.offsetMax = new Vector2(0.0f, 0.0f);

    }

    public void DisplayMessage(string T, string M1, string M2) {


        if (T != null) {
            Title.text = T;
        }

        if (M1 != null) {

            // Quotes are added before typing, so "Go" is typed as four characters.
            M1 = "\"" + M1 + "\"";
            StartCoroutine(DisplayMessage1_StepbyStep(M1, M2));
        }
        
    }

    IEnumerator DisplayMessage1_StepbyStep(string m1, string m2) {

        yield return new WaitForSeconds(0.02f);
        // Each coroutine waits 0.02s, appends one character and then starts a fresh coroutine for
        // the next index, so a ten-character string takes about 0.2s.
        Message1.text = Message1.text + m1[m1_n];


        if (m1_n < m1.Length - 1) {
            m1_n++;
            StartCoroutine(DisplayMessage1_StepbyStep(m1, m2));
        } else {

            // The hint starts only after the last message character, so the two lines never type
            // at the same time.
            if (m2 != null) {

                m2 = "\"" + m2 + "\"";
                StartCoroutine(DisplayMessage2_StepbyStep(m2));
            }
        }
    }

    IEnumerator DisplayMessage2_StepbyStep(string M) {

        yield return new WaitForSeconds(0.02f);
        Message2.text = Message2.text + M[m2_n];

        if (m2_n < M.Length - 1) {
            m2_n++;
            StartCoroutine(DisplayMessage2_StepbyStep(M));
        }
    }

    public void Exit () {
        print("start");
        // WaitForSeconds uses scaled time, so the scale is reset to 1 first, or the one-second
        // delay below could stall while paused.
        Time.timeScale = 1.0f;
        StartCoroutine(Exit_Animation());
    }

    IEnumerator Exit_Animation () {

        POPUP.GetComponent<TweenPosition>().enabled = true;
        yield return new WaitForSeconds(1.0f);
        GameObjectOff.SetActive(true);
        GameObjectOn.SetActive(false);
        GameController.Instance._controller.GetCurrentLevelStartManager().ObjectToEnable.SetActive(false);
        GameplayUI.SetActive(true);
        StartCameraUI.SetActive(false);

        GameController.Instance._controller.CurrentLevelLevelOrganizer().enabled = true;

        StopCoroutine("Exit_Animation");
    }


    IEnumerator Pop_Animation () {

        // Each step waits 0.01 to 0.15s, sets a random alpha from 0.9 to 1 and nudges one rect
        // edge by 0.25 to jitter the popup.
        yield return new WaitForSeconds(Random.Range(0.01f, 0.15f));
        POPUP.GetComponent<Image>().color = new Color(1, 1, 1, Random.Range(0.9f, 1));
        RT.offsetMax = new Vector2(0.0f, 0.0f);
        RT.offsetMin = new Vector2(0.25f, 0.0f);

        yield return new WaitForSeconds(Random.Range(0.01f, 0.15f));
        POPUP.GetComponent<Image>().color = new Color(1, 1, 1, Random.Range(0.9f, 1));
        RT.offsetMin = new Vector2(0.0f, 0.25f);

        yield return new WaitForSeconds(Random.Range(0.01f, 0.15f));
        POPUP.GetComponent<Image>().color = new Color(1, 1, 1, Random.Range(0.9f, 1));
        RT.offsetMin = new Vector2(0.0f, 0.0f);
        RT.offsetMax = new Vector2(0.25f, 0.0f);

        yield return new WaitForSeconds(Random.Range(0.01f, 0.15f));
        POPUP.GetComponent<Image>().color = new Color(1, 1, 1, Random.Range(0.9f, 1));
        RT.offsetMax = new Vector2(0.0f, 0.25f);

        // Restarting itself makes the flicker loop for as long as this component keeps running
        // coroutines.
        StartCoroutine(Pop_Animation());
    }
}
