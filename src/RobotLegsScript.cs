/*
 * Animates one robot leg from PlayerScript movement events, choosing right-leg or left-leg
 * handlers by the object's name when enabled. Each handler plays a DOTween kick of the local
 * rotation, x to 280 then to 274 in two 0.4 s steps, stored in one of four sequence fields. On
 * EventController's reset, all four are killed and the leg snaps to a fixed rotation; OnDisable
 * undoes the subscriptions OnEnable made.
 */
using UnityEngine;
using DG.Tweening;
public class RobotLegsScript : MonoBehaviour {

    /// <summary>
    /// One field per leg and direction; a given object fills only the two for its own side, and its
    /// up and down handlers build the same kick.
    /// </summary>
    DG.Tweening.Sequence JumpingDownRight;
    DG.Tweening.Sequence JumpingUPRight;
    DG.Tweening.Sequence JumpingDownLeft;
    DG.Tweening.Sequence JumpingUPLeft;

    string objectName;

    void OnEnable()
    {
        // Stored so OnDisable tests the same name that chose the subscriptions here; any other
        // name leaves only the reset handler attached.
        objectName = this.gameObject.name;

        EventController.ResetP += ResetPlayer;

        if (objectName == "RightLeg")
        {
            PlayerScript.MoveUp += MovingUpRightLeg;
            PlayerScript.MoveD += MovingDownRightLeg;
            // Left moves reuse the up handler and right moves the down handler.
            PlayerScript.MoveL += MovingUpRightLeg;
            PlayerScript.MoveR += MovingDownRightLeg;
        }
        else if(objectName == "LeftLeg")
        {

            PlayerScript.MoveUp += MovingUpLeftLeg;
            PlayerScript.MoveD += MovingDownLeftLeg;
            PlayerScript.MoveL += MovingUpLeftLeg;
            PlayerScript.MoveR += MovingDownLeftLeg;
        }
    }


    public void MovingDownRightLeg()
    {
        JumpingDownRight = DOTween.Sequence();
        JumpingDownRight = JumpingDownRight.Append(transform.DOLocalRotate(new Vector3(280f, 0f, 180f), 0.4f)).Append(transform.DOLocalRotate(new Vector3(274f, 0f, 180f), 0.4f)).SetEase(Ease.OutQuad);
        JumpingDownRight.PlayForward();
    }

    public void MovingDownLeftLeg ()
	{
		JumpingDownLeft = DOTween.Sequence();
		JumpingDownLeft = JumpingDownLeft.Append(transform.DOLocalRotate(new Vector3(280f,182f, 0f), 0.4f)).Append(transform.DOLocalRotate(new Vector3(274f,182f, 0f), 0.4f)).SetEase(Ease.OutQuad);
		JumpingDownLeft.PlayForward();
	}

    public void MovingUpRightLeg()
    {
        JumpingUPRight = DOTween.Sequence();
        JumpingUPRight = JumpingUPRight.Append(transform.DOLocalRotate(new Vector3(280f, 0f, 180f), 0.4f)).Append(transform.DOLocalRotate(new Vector3(274f, 0f, 180f), 0.4f)).SetEase(Ease.OutQuad);
        JumpingUPRight.PlayForward();
    }

    public void MovingUpLeftLeg()
    {
        JumpingUPLeft = DOTween.Sequence();
        JumpingUPLeft = JumpingUPLeft.Append(transform.DOLocalRotate(new Vector3(280f, 182f, 0f), 0.4f)).Append(transform.DOLocalRotate(new Vector3(274f, 182f, 0f), 0.4f)).SetEase(Ease.OutQuad);
        JumpingUPLeft.PlayForward();
    }

    void ResetPlayer()
    {
        JumpingDownRight.Kill();
        JumpingUPRight.Kill();
        JumpingDownLeft.Kill();
        JumpingUPLeft.Kill();
        // Assigns world euler angles, whereas the kicks rotate in local space.
        transform.eulerAngles = new Vector3(270f, 180f, 0f);
    }


    void OnDisable()
    {
        EventController.ResetP -= ResetPlayer;


        if (objectName == "RightLeg")
        {
            PlayerScript.MoveUp -= MovingUpRightLeg;
            PlayerScript.MoveD -= MovingDownRightLeg;
            PlayerScript.MoveL -= MovingUpRightLeg;
            PlayerScript.MoveR -= MovingDownRightLeg;
        }
        else if (objectName == "LeftLeg")
        {
            PlayerScript.MoveUp -= MovingUpLeftLeg;
            PlayerScript.MoveD -= MovingDownLeftLeg;
            PlayerScript.MoveL -= MovingUpLeftLeg;
            PlayerScript.MoveR -= MovingDownLeftLeg;
        }
    }

}
