/*
 * Animates one robot hand in response to player movement events: on enable, the object's name
 * picks which hand's handlers join PlayerScript's four move events, and each handler plays a short
 * DOTween swing of the local rotation. A reset event from EventController kills the running swing
 * and snaps the hand to a fixed pose, and OnDisable removes exactly the handlers that OnEnable
 * added.
 */
using UnityEngine;
using DG.Tweening;
public class RobotArmsScript : MonoBehaviour {


	/// <summary>
	/// Holds only the most recently started swing, and that is the one ResetPlayer kills.
	/// </summary>
	DG.Tweening.Sequence JumpingUP;
    /// <summary>
    /// Captured once in OnEnable so OnDisable unsubscribes the same branch even if the object is
    /// renamed while enabled; a name other than the two checked gets only the reset handler.
    /// </summary>
    string objectName;

	void OnEnable()
	{
        objectName = this.gameObject.name;
        EventController.ResetP += ResetPlayer;

        if (objectName == "RightHand")
        {
            PlayerScript.MoveUp += MovingUpRightHand;
            PlayerScript.MoveD += MovingDownRightHand;
            // Left moves reuse the up handler and right moves the down handler, and for each hand
            // both handlers build the same rotation.
            PlayerScript.MoveL += MovingUpRightHand;
            PlayerScript.MoveR += MovingDownRightHand;
        }else if(objectName == "LeftHand")
        {
            PlayerScript.MoveUp += MovingUpLeftHand;
            PlayerScript.MoveD += MovingDownLeftHand;
            PlayerScript.MoveL += MovingUpLeftHand;
            PlayerScript.MoveR += MovingDownLeftHand;
        }

	}

	public void MovingDownRightHand()
	{
		JumpingUP = DOTween.Sequence();
		// Two 0.4 s steps, x to 335 then to 271, with OutQuad set on the whole sequence, so one
		// swing lasts 0.8 s.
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
        EventController.ResetP -= ResetPlayer;


        if (objectName == "RightHand")
        {
            PlayerScript.MoveUp -= MovingUpRightHand;
            PlayerScript.MoveD -= MovingDownRightHand;
            PlayerScript.MoveL -= MovingUpRightHand;
            PlayerScript.MoveR -= MovingDownRightHand;
        }
        else if (objectName == "LeftHand")
        {
            PlayerScript.MoveUp -= MovingUpLeftHand;
            PlayerScript.MoveD -= MovingDownLeftHand;
            PlayerScript.MoveL -= MovingUpLeftHand;
            PlayerScript.MoveR -= MovingDownLeftHand;
        }
    }

}
