using UnityEngine;
using DG.Tweening;
public class RobotHeadScript : MonoBehaviour {

	DG.Tweening.Sequence JumpingDown;
	DG.Tweening.Sequence JumpingUp;
	DG.Tweening.Sequence JumpingButton;

	void OnEnable()
	{
        EventController.ResetP += new EventController.ResetPlayer(ResetPlayer);
        PlayerScript.MoveUp += new PlayerScript.MoveUpEvent (MovingUpHead);
		PlayerScript.MoveD += new PlayerScript.MoveDownEvent(MovingDownHead);
        PlayerScript.MoveL += new PlayerScript.MoveLeftEvent (MovingUpHead);
		PlayerScript.MoveR += new PlayerScript.MoveRightEvent(MovingDownHead);

		PlayerScript.jumpR += new PlayerScript.JumpOnRightPlatform(jumpRHead);
		PlayerScript.jumpL += new PlayerScript.JumpOnLeftPlatform(jumpLHead);
		PlayerScript.jumpButton += new PlayerScript.JumpOnButtonPlatform(jumpButtonHead);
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
        EventController.ResetP -= new EventController.ResetPlayer(ResetPlayer);

        PlayerScript.MoveUp -= new PlayerScript.MoveUpEvent (MovingUpHead);
		PlayerScript.MoveD -= new PlayerScript.MoveDownEvent(MovingDownHead);
		PlayerScript.MoveL -= new PlayerScript.MoveLeftEvent(MovingUpHead);
		PlayerScript.MoveR -= new PlayerScript.MoveRightEvent(MovingDownHead);

		PlayerScript.jumpR -= new PlayerScript.JumpOnRightPlatform(jumpRHead);
		PlayerScript.jumpL -= new PlayerScript.JumpOnLeftPlatform(jumpLHead);
		PlayerScript.jumpButton -= new PlayerScript.JumpOnButtonPlatform(jumpButtonHead);
	}

}
