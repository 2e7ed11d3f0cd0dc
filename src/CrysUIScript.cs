/*
 * Keeps an object turning while it is enabled: each cycle tweens it through two fixed orientations
 * over 3.5 seconds each, then starts a new cycle in a fresh coroutine. Disabling kills the
 * sequence that is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CrysUIScript : MonoBehaviour
{
    private Sequence CrysRotation;

    private void OnEnable()
    {
        StartRotation();
    }

    public void StartRotation()
    {
        StartCoroutine(SequenceCreateCycle());
    }

    IEnumerator SequenceCreateCycle()
    {
        CrysRotation = DOTween.Sequence()
        .Append(transform.DORotate(new Vector3(300, 45f, 0f), 3.5f, RotateMode.Fast))
        .Append(transform.DORotate(new Vector3(300, 45f, 90f), 3.5f, RotateMode.Fast))
        .SetEase(Ease.OutQuad);
        CrysRotation.PlayForward();

       
        yield return CrysRotation.WaitForCompletion();
        StartRotation();
    }
    private void OnDisable()
    {
        CrysRotation.Kill();
    }
}
