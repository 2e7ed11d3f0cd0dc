/*
 * Rotates the object 270 degrees about its local z axis over 1.2 s, pauses 2.5 s, then plays the
 * same steps in reverse, repeating while enabled.
 */
using UnityEngine;
using DG.Tweening;

public class CrysRotateScript : MonoBehaviour
{
    private Sequence Vibration;

    private void OnEnable()
    {
        CreateSeq1();
    }
    void CreateSeq1()
    {
        // A loop count of -1 repeats the sequence forever, so OnDisable has to kill it.
        TweenParams seqParams = new TweenParams()
        .SetLoops(-1, LoopType.Yoyo);

        Vibration = DOTween.Sequence()
        .Append(transform.DORotate(new Vector3(0f, 0f, 270f), 1.2f, RotateMode.LocalAxisAdd))
        .SetEase(Ease.InOutBack)
        .SetAs(seqParams)
        .AppendInterval(2.5f);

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
        // Stops the endless sequence from driving the transform while disabled; OnEnable builds a
        // fresh one.
        Vibration.Kill();
    }
}
