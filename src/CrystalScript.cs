/*
 * Makes the object bob while enabled: it moves from the local origin up 0.13 units over 0.4 s and
 * back in an endless linear yoyo loop, which is killed on disable.
 */
using UnityEngine;
using DG.Tweening;



public class CrystalScript : MonoBehaviour
{
    private Sequence Vibration;

    private void OnEnable()
    {
        // Resets to the local origin first so the bob always starts from the same base.
        transform.localPosition = new Vector3(0f, 0f, 0f);
        CreateSeq1();
    }
    void CreateSeq1()
    {
        TweenParams seqParams = new TweenParams()
        .SetLoops(-1, LoopType.Yoyo);

        Vibration = DOTween.Sequence()
        .Append(transform.DOLocalMove(new Vector3(0f, 0.13f, 0f), 0.4f))
        .SetEase(Ease.Linear)
        .SetAs(seqParams);

        Vibration.PlayForward();
    }
    void CreateSeq2()
    {
        Vibration = DOTween.Sequence()
        .Append(transform.DOLocalMove(new Vector3(0f, 0f, 0f), 0.4f))
        .SetEase(Ease.OutQuad);

        Vibration.PlayForward();

        Invoke("CreateSeq1", 0.2f);
    }
    private void OnDisable()
    {
        Vibration.Kill();
    }
}
