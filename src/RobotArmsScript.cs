using UnityEngine;
using DG.Tweening;
public class RobotArmsScript : MonoBehaviour {


	DG.Tweening.Sequence JumpingUP;
    string objectName;

	void OnEnable()
	{
        objectName = this.gameObject.name;
        EventController.ResetP += new EventController.ResetPlayer(ResetPlayer);

        if (objectName == "RightHand")
        {
            PlayerScript.MoveUp += new PlayerScript.MoveUpEvent(MovingUpRightHand);
            PlayerScript.MoveD += new PlayerScript.MoveDownEvent(MovingDownRightHand);
            PlayerScript.MoveL += new PlayerScript.MoveLeftEvent(MovingUpRightHand);
            PlayerScript.MoveR += new PlayerScript.MoveRightEvent(MovingDownRightHand);
        }else if(objectName == "LeftHand")
        {
            PlayerScript.MoveUp += new PlayerScript.MoveUpEvent(MovingUpLeftHand);
            PlayerScript.MoveD += new PlayerScript.MoveDownEvent(MovingDownLeftHand);
            PlayerScript.MoveL += new PlayerScript.MoveLeftEvent(MovingUpLeftHand);
            PlayerScript.MoveR += new PlayerScript.MoveRightEvent(MovingDownLeftHand);
        }

	}

	public void MovingDownRightHand()
	{
		JumpingUP = DOTween.Sequence();
		JumpingUP = JumpingUP.Append(transform.DOLocalRotate(new Vector3(335f, -180f, -180f), 0.4f)).Append(transform.DOLocalRotate(new Vector3(271f, -180f, -180f), 0.4f)).SetEase(Ease.OutQuad);
		JumpingUP.PlayForward();
	}

	public void MovingDownLeftHand()
	{
		JumpingUP = DOTween.Sequence();
		JumpingUP = JumpingUP.Append(transform.DOLocalRotate(new Vector3(335f, 1.5f, -180f), 0.4f)).Append(transform.DOLocalRotate(new Vector3(271f,1.5f, -180f), 0.4f)).SetEase(Ease.OutQuad);
		JumpingUP.PlayForward();
	}

	public void MovingUpRightHand()
	{
		JumpingUP = DOTween.Sequence();
		JumpingUP = JumpingUP.Append(transform.DOLocalRotate(new Vector3(335f, -180f, -180f), 0.4f)).Append(transform.DOLocalRotate(new Vector3(271f, -180f, -180f), 0.4f)).SetEase(Ease.OutQuad);
		JumpingUP.PlayForward();
	}

    public void MovingUpLeftHand()
    {
        JumpingUP = DOTween.Sequence();
        JumpingUP = JumpingUP.Append(transform.DOLocalRotate(new Vector3(335f, 1.5f, -180f), 0.4f)).Append(transform.DOLocalRotate(new Vector3(271f, 1.5f, -180f), 0.4f)).SetEase(Ease.OutQuad);
        JumpingUP.PlayForward();
    }

    void ResetPlayer()
    {
        JumpingUP.Kill();
        transform.eulerAngles = new Vector3(270f, 180f, 0f);
    }

    void OnDisable()
	{
        EventController.ResetP -= new EventController.ResetPlayer(ResetPlayer);


        if (objectName == "RightHand")
        {
            PlayerScript.MoveUp -= new PlayerScript.MoveUpEvent(MovingUpRightHand);
            PlayerScript.MoveD -= new PlayerScript.MoveDownEvent(MovingDownRightHand);
            PlayerScript.MoveL -= new PlayerScript.MoveLeftEvent(MovingUpRightHand);
            PlayerScript.MoveR -= new PlayerScript.MoveRightEvent(MovingDownRightHand);
        }
        else if (objectName == "LeftHand")
        {
            PlayerScript.MoveUp -= new PlayerScript.MoveUpEvent(MovingUpLeftHand);
            PlayerScript.MoveD -= new PlayerScript.MoveDownEvent(MovingDownLeftHand);
            PlayerScript.MoveL -= new PlayerScript.MoveLeftEvent(MovingUpLeftHand);
            PlayerScript.MoveR -= new PlayerScript.MoveRightEvent(MovingDownLeftHand);
        }
    }

}
