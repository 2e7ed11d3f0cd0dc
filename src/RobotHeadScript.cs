/*
 * Animates the robot head from PlayerScript events: move events play a short nod, side jumps play
 * a longer tilt and wobble, and the jump button plays a near-full spin. Every handler stores a
 * fresh DOTween sequence in a field, so ResetPlayer, raised by EventController, can kill it before
 * snapping the head to its rest rotation.
 */
using UnityEngine;
using DG.Tweening;
public class RobotHeadScript : MonoBehaviour {

	DG.Tweening.Sequence JumpingDown;
	DG.Tweening.Sequence JumpingUp;
	DG.Tweening.Sequence JumpingButton;

	void OnEnable()
	{
        EventController.ResetP += ResetPlayer;
        PlayerScript.MoveUp += MovingUpHead;
		PlayerScript.MoveD += MovingDownHead;
        // Left shares the up handler and right the down handler; both build the same nod, x to 260
        // and back to 270 in 0.8 s.
        PlayerScript.MoveL += MovingUpHead;
		PlayerScript.MoveR += MovingDownHead;

		PlayerScript.jumpR += jumpRHead;
		PlayerScript.jumpL += jumpLHead;
		PlayerScript.jumpButton += jumpButtonHead;
	}

	void MovingUpHead()
	{
		JumpingDown = DOTween.Sequence();
		JumpingDown = JumpingDown.Append(transform.DOLocalRotate(new Vector3(260f, 180f, 0f), 0.4f)).Append(transform.DOLocalRotate(new Vector3(270f, 180f, 0f), 0.4f)).SetEase(Ease.OutQuad);
		JumpingDown.PlayForward();
	}

	void MovingDownHead()
	{
		JumpingDown = DOTween.Sequence();
		JumpingDown = JumpingDown.Append(transform.DOLocalRotate(new Vector3(260f,180f, 0f), 0.4f)).Append(transform.DOLocalRotate(new Vector3(270f,180f, 0f), 0.4f)).SetEase(Ease.OutQuad);
		JumpingDown.PlayForward();
	}

	void jumpRHead()
	{
		JumpingDown = DOTween.Sequence();
		// Tilts to (280, 45, 180) over 1 s, wobbles z to 205, 155, 205 and 180 at 0.4 s each, then
		// returns to the rest rotation in 0.6 s, 3.2 s in all; jumpLHead builds the identical
		// sequence.
		JumpingDown = JumpingDown.Append(transform.DOLocalRotate(new Vector3(280f, 45f, 180f), 1f)).Append(transform.DOLocalRotate(new Vector3(280f, 45f, 205f), 0.4f)).Append(transform.DOLocalRotate(new Vector3(280f, 45f, 155f), 0.4f)).Append(transform.DOLocalRotate(new Vector3(280f, 45f, 205f), 0.4f)).Append(transform.DOLocalRotate(new Vector3(280f, 45f, 180f), 0.4f)).Append(transform.DOLocalRotate(new Vector3(270f, 180f, 0f), 0.6f)).SetEase(Ease.OutQuad);
		JumpingDown.PlayForward();

	}


	void jumpLHead()
	{
		JumpingDown = DOTween.Sequence();
		JumpingDown = JumpingDown.Append(transform.DOLocalRotate(new Vector3(280f, 45f, 180f), 1f)).Append(transform.DOLocalRotate(new Vector3(280f, 45f, 205f), 0.4f)).Append(transform.DOLocalRotate(new Vector3(280f, 45f, 155f), 0.4f)).Append(transform.DOLocalRotate(new Vector3(280f, 45f, 205f), 0.4f)).Append(transform.DOLocalRotate(new Vector3(280f, 45f, 180f), 0.4f)).Append(transform.DOLocalRotate(new Vector3(270f, 180f, 0f), 0.6f)).SetEase(Ease.OutQuad);
		JumpingDown.PlayForward();
	}

	void jumpButtonHead()
	{
		JumpingButton = DOTween.Sequence ();
		// FastBeyond360 lets the tween take the long way: from a rest y of 180 to 539, the head
		// turns about 359 degrees in 1 s, ending at the same heading as 179.
		JumpingButton = JumpingButton.Append (transform.DOLocalRotate (new Vector3(270f,539f,0f), 1f, RotateMode.FastBeyond360)).SetEase(Ease.OutQuad);
		JumpingButton.PlayForward ();
	}


	void ResetPlayer()
	{
		JumpingDown.Kill();
		JumpingButton.Kill();
		transform.eulerAngles = new Vector3(270f, 180f, 0f);
	}

	void OnDisable()
	{
        EventController.ResetP -= ResetPlayer;

        PlayerScript.MoveUp -= MovingUpHead;
		PlayerScript.MoveD -= MovingDownHead;
		PlayerScript.MoveL -= MovingUpHead;
		PlayerScript.MoveR -= MovingDownHead;

		PlayerScript.jumpR -= jumpRHead;
		PlayerScript.jumpL -= jumpLHead;
		PlayerScript.jumpButton -= jumpButtonHead;
	}

}
