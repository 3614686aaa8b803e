using System;
using System.Collections;
using UnityEngine;

/// <summary>Slides a screen element between its positions (local).</summary>
public class AnimateTweenUsingPositionArray : MonoBehaviour {
    public Vector3[] positions = new Vector3[0];
    Vector3 startPosition;

    void Awake () {
        startPosition = transform.localPosition;
    }

    /// <summary>
    /// Moves to positions[index] over time seconds, then calls onComplete; resetFirst starts from
    /// where the element stood when the screen opened.
    /// </summary>
    public void MoveToPostion (int index, bool resetFirst = false, float time = 0.3f, Action onComplete = null) {
        if (resetFirst) {
            transform.localPosition = startPosition;
        }
        StartCoroutine(Move(positions[index], time, onComplete));
    }

    IEnumerator Move (Vector3 target, float time, Action onComplete) {
        Vector3 from = transform.localPosition;
        for (float t = 0; t < time; t += Time.deltaTime) {
            transform.localPosition = Vector3.Lerp(from, target, t / time);
            yield return null;
        }
        transform.localPosition = target;
        if (onComplete != null) {
            onComplete();
        }
    }
}
