/*
 * Slides this label to a fixed local point with a tween, then snaps it back to a fixed world
 * position. PlayAnimation also hides the label afterwards, while ExtraCrysAppearing leaves it
 * shown.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class LevelLabelAnimationScript : MonoBehaviour {
	Sequence LLSeq;
    Sequence ExtraCrysSeq;

	public void PlayAnimation () {

        StartCoroutine(AnimInit());
    }

	/// <summary>
	/// The sequence's ease spans both the 2 s move and the 1 s hold, so the coroutine waits about 3
	/// s before snapping back. Hiding comes last because deactivating the object stops this
	/// coroutine.
	/// </summary>
	IEnumerator AnimInit(){

		LLSeq = DOTween.Sequence()
			.Append(transform.DOLocalMove(new Vector3(3.4f, -157f, 0f), 2f))
			.AppendInterval(1f).SetEase(Ease.OutQuad);

        LLSeq.PlayForward();

		yield return LLSeq.WaitForCompletion();
		transform.position = new Vector3(0, 156f, 0);
        this.gameObject.SetActive(false);
	}

    public void ExtraCrysAppearing()
    {
        StartCoroutine(ExtraCrysAppearingRoutine());
    }

    IEnumerator ExtraCrysAppearingRoutine()
    {

        ExtraCrysSeq = DOTween.Sequence()
        .Append(transform.DOLocalMove(new Vector3(3.4f, -157f, 0f), 2f))
        .AppendInterval(1f).SetEase(Ease.OutQuad);

        ExtraCrysSeq.PlayForward();

        yield return ExtraCrysSeq.WaitForCompletion();
        transform.position = new Vector3(0, 156f, 0);
    }

    public void Reset()
    {
        transform.position = new Vector3(0, 156f, 0);
    }
}
