using System.Collections;
using UnityEngine;

/// <summary>Makes a panicking person run a path of points instead of heading straight off.</summary>
public class UsePanicPath : MonoBehaviour {
    public Point[] panicPath = new Point[0];

    public void startPanicPathBehaviour () {
        GetComponent<PrisonerBehaviour>().enabled = false;
        StartCoroutine(runPanicPath());
    }

    IEnumerator runPanicPath () {
        Animator animator = GetComponentInChildren<Animator>();
        NavMeshAgent agent = GetComponent<NavMeshAgent>();
        float speedOffset = GetComponent<PrisonerBehaviour>().speedOffsetPlayer;
        animator.SetInteger("State", (int)Point.Transition.RUNNING);
        foreach (Point point in panicPath) {
            agent.SetDestination(point.transform.position);
            while (Vector3.Distance(transform.position, point.transform.position) > 0.01f) {
                // Death turns the agent off: the dead stay where they fall, in their death state.
                if (!agent.enabled) {
                    yield break;
                }
                // PrisonerBehaviour is off, so the running clip's root motion sets the speed here, as it does there.
                if (Time.deltaTime > 0) {
                    agent.speed = Vector3.Magnitude(animator.deltaPosition / Time.deltaTime * speedOffset);
                }
                yield return null;
            }
        }
        animator.SetInteger("State", 1);
    }
}
