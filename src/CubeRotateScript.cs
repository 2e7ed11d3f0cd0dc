/*
 * Turns the attached transform between a zero orientation and two fixed side orientations using
 * DOTween sequences. The target is chosen from the current yaw and a button string. Each move runs
 * as a coroutine that builds a new sequence in GridMove, plays it and waits for it to finish. The
 * moves back to zero then snap the rotation to identity.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class CubeRotateScript : MonoBehaviour {
    Sequence GridMove;
    string Left, Right;
    public float myPositionY;

    public void CheckPosition(string ButtonDirection)
    {
        // Euler y from a rotation lies in 0–360. A yaw of 290 or more matches no branch, so no
        // rotation starts.
        myPositionY = transform.rotation.eulerAngles.y;
        if (myPositionY < 10) {
            // Any direction string other than "left" is treated as right.
            if (ButtonDirection == "left")
                StartCoroutine(MovingLeft());
            else
                StartCoroutine(MovingRight());
        }
        else if (myPositionY < 100) {
            if (ButtonDirection == "left")
                StartCoroutine(MovingZero());
            else
                StartCoroutine(MovingLeft());
        }
        else if (myPositionY < 290)
        {
            if (ButtonDirection == "left")
                StartCoroutine(MovingRight());
            else
                StartCoroutine(MovingZero());
        }
    }

    public void DefaultPosition()
    {
        StartCoroutine(MovingZero());
    }

    public void RotateEndLevel()
    {
        // The first band plays an out-and-back swing; the other two bands go straight back to
        // zero.
        myPositionY = transform.rotation.eulerAngles.y;
        if (myPositionY < 10)
        {
            StartCoroutine(DisableAround());
        }
        else if (myPositionY < 100)
        {
            StartCoroutine(DisableAroundToCenter());
        }
        else if (myPositionY < 290)
        {
            StartCoroutine(DisableAroundToCenter());
        }   
    }

    public void SetupRotateRightSequence()
    {
        StartCoroutine(MovingRight());
    }

    public IEnumerator MovingRight()
    {
        // A new sequence is built on every call, replacing the reference held in GridMove.
        GridMove = DOTween.Sequence();
        // Append returns the sequence, so the chained SetEase applies to the whole sequence and
        // not only this tween.
        GridMove.Append(transform.DORotate(new Vector3(0, 90,270), 1.0f, RotateMode.Fast)).SetEase(Ease.OutQuad);
        GridMove.PlayForward();
        yield return GridMove.WaitForCompletion();
    }
    public void SetupRotateLeftSequence()
    {
        StartCoroutine(MovingLeft());
    }


    public IEnumerator MovingLeft()
    {
        GridMove = DOTween.Sequence();
        GridMove.Append(transform.DORotate(new Vector3(90, 270,0), 1.0f, RotateMode.Fast)).SetEase(Ease.OutQuad);
        GridMove.PlayForward();
        yield return GridMove.WaitForCompletion();
    }
    public IEnumerator MovingZero()
    {
        GridMove = DOTween.Sequence();
        GridMove.Append(transform.DORotate(new Vector3(0, 0, 0), 1.0f, RotateMode.Fast));
        GridMove.PlayForward();
        yield return GridMove.WaitForCompletion();
        // After the tween this sets the rotation to exactly identity, wherever the tween ended.
        transform.rotation = Quaternion.identity;
    }
    public IEnumerator DisableAround()
    {

        GridMove = DOTween.Sequence();
        // The return tween is inserted at 0.45 s, so it overlaps the 0.5 s outward tween by 0.05
        // s. The whole swing lasts 0.95 s with no pause at the far end.
        GridMove.Append(transform.DORotate(new Vector3(90, 270, 0), 0.5f, RotateMode.Fast))
        .Insert(0.45f, transform.DORotate(new Vector3(0, 0, 0), 0.5f, RotateMode.Fast))
        .SetEase(Ease.Linear);
        GridMove.PlayForward();
        yield return GridMove.WaitForCompletion();
        transform.rotation = Quaternion.identity;
    }
    public IEnumerator DisableAroundToCenter()
    {
        GridMove = DOTween.Sequence();
        GridMove.Append(transform.DORotate(new Vector3(0,0,0), 1.0f, RotateMode.Fast)).SetEase(Ease.Linear);
        GridMove.PlayForward();
        yield return GridMove.WaitForCompletion();
        transform.rotation = Quaternion.identity;
    }
    private void OnDisable()
    {
        // Because rotation resets here, the next enable starts in the below-10 yaw band of
        // CheckPosition.
        transform.rotation = Quaternion.identity;
    }
}
