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
        animator.SetInteger("State", (int)Point.Transition.RUNNING);
        foreach (Point point in panicPath) {
            agent.SetDestination(point.transform.position);
            while (agent.enabled && Vector3.Distance(transform.position, point.transform.position) > 0.01f) {
                yield return null;
            }
        }
        animator.SetInteger("State", 1);
    }
}
