using UnityEngine;

/// <summary>
/// Setting firstPos or secondPos sends the agent to that point once. The flag is cleared as the
/// destination is set.
/// </summary>
public class UIPlayerControl : MonoBehaviour {

    public bool firstPos = false, secondPos = false;
    public Transform firstPostion, secondPostion;
    NavMeshAgent agent;
    Animator anim;
    Vector3 startPos;

	// Use this for initialization
	void Start () {
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        startPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {

        // If both flags are set, firstPos is handled first and secondPos on a later frame.
        if(firstPos) {

            anim.SetBool("Run", false);
            agent.enabled = true;
            agent.destination = firstPostion.position;
            firstPos = false;
        }
        else if(secondPos) {

            anim.SetBool("Run", true);
            anim.SetBool("Idle", false);
            agent.enabled = true;
            secondPos = false;
            agent.destination = secondPostion.position;
        }

        if(agent.enabled) {

            // Idle is set once the path is planned and the agent is within its stopping distance.
            if(!agent.pathPending && agent.remainingDistance <= agent.stoppingDistance + 0.01f) {

                anim.SetBool("Idle", true);
                anim.SetBool("Run", false);
            }
        }
	}

    public void SetInitialPos () {

        agent.enabled = false;
        transform.position = startPos;
    }
}
