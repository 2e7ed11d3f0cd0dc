/*
 * Each time this object is enabled, it rises to local (0, 75, -40) over 1.2 s and waits 1 s. It
 * then returns to its rest position (0, 8.3, -40) and hides both itself and CanvasCrysObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CrystalScoreScript : MonoBehaviour
{
    private Sequence ExtraCrysSeq;
    public GameObject CanvasCrysObject;

    private void OnEnable()
    {
        ExtraCrysAppearing();
    }
    public void ExtraCrysAppearing()
    {
        StartCoroutine(ExtraCrysAppearingRoutine());
    }

    IEnumerator ExtraCrysAppearingRoutine()
    {
        ExtraCrysSeq = DOTween.Sequence()
        .Append(transform.DOLocalMove(new Vector3(0, 75, -40), 1.2f))
        .AppendInterval(1f)
        .SetEase(Ease.OutQuad);
        ExtraCrysSeq.PlayForward();

        yield return ExtraCrysSeq.WaitForCompletion();

        transform.localPosition = new Vector3(0f, 8.3f, -40f);
        gameObject.SetActive(false);
        CanvasCrysObject.SetActive(false);
    }
    public void KillSeq()
    {
        // KillSeq and OnDisable both stop the tween early and restore the same rest position.
        ExtraCrysSeq.Kill();
        transform.localPosition = new Vector3(0f, 8.3f, -40f);
    }

    private void OnDisable()
    {
        ExtraCrysSeq.Kill();
        transform.localPosition = new Vector3(0f, 8.3f, -40f);
    }
}
