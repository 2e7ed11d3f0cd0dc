/*
 * Drives a lift platform that rises into place when enabled, then carries the player along a fixed
 * path when touched and hides itself. The object's name picks the side (Left or Right prefix) and
 * the travel speed. When the rise ends, the current position is stored and that side's three edge
 * blocks are retagged. The player's trigger retags them again before the ride. Disabling snaps the
 * platform back to its stored start position.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class LiftLeftPlatformScript : MonoBehaviour {

	/// <summary>
	/// Source of the top material that is copied onto this platform on each enable.
	/// </summary>
	public EventController target;
	/// <summary>
	/// Seconds for the long leg of the ride; OnEnable overwrites it for the eight known names.
	/// </summary>
	public float upSpeed;

    private int levelDifficulty;

	/// <summary>
	/// Position recorded after the rise finishes; the ride's first hop starts from it.
	/// </summary>
	public float myPositionX;
	public float myPositionY;
	public float myPositionZ;
	/// <summary>
	/// Point the rise is measured from, and the point StopLevel restores.
	/// </summary>
	public float myStartPositionX; 
	public float myStartPositionY; 
	public float myStartPositionZ; 

	int cubes;
	string objectName;

	Sequence LiftUpSeq;

    public Material top_Mat;

    public GameObject Leftblock;
    public GameObject Leftblock1;
    public GameObject Leftblock2;

    public GameObject Rightblock;
    public GameObject Rightblock1;
    public GameObject Rightblock2;

    void OnEnable()
    {
        objectName = gameObject.name;


        gameObject.GetComponent<BoxCollider>().enabled = true;

        top_Mat = target.top;

        GetComponent<Renderer>().material = top_Mat;

        // Suffix 4 or 3 gives 3 s, 2 gives 2 s and 1 gives 1 s; any other name keeps the previous
        // value.
        if (objectName == "LeftLiftPlatform4" || objectName == "LeftLiftPlatform3")
        {
            upSpeed = 3f;
        }
        else if (objectName == "LeftLiftPlatform2")
        {
            upSpeed = 2f;
        }
        else if (objectName == "LeftLiftPlatform1")
        {
            upSpeed = 1f;
        }

        if (objectName == "RightLiftPlatform4" || objectName == "RightLiftPlatform3")
        {
            upSpeed = 3f;
        }
        else if (objectName == "RightLiftPlatform2")
        {
            upSpeed = 2f;
        }
        else if (objectName == "RightLiftPlatform1")
        {
            upSpeed = 1f;
        }

        // Names outside both groups get no rise and keep their current position.
        if (objectName == "LeftLiftPlatform4" || objectName == "LeftLiftPlatform3" || objectName == "LeftLiftPlatform2" || objectName == "LeftLiftPlatform1")
        {
            StartCoroutine(MovingUpOnEnableLeft());
        }

        else if (objectName == "RightLiftPlatform4" || objectName == "RightLiftPlatform3" || objectName == "RightLiftPlatform2" || objectName == "RightLiftPlatform1")
        {
            StartCoroutine(MovingUpOnEnableRight());
        }
    }

    void CheckPosition()
	{
		myPositionX = this.transform.position.x;
		myPositionY = this.transform.position.y;
		myPositionZ = this.transform.position.z;
	}

	void CheckStartPosition()
	{
		myStartPositionX = this.transform.position.x;
		myStartPositionY = this.transform.position.y;
		myStartPositionZ = this.transform.position.z;

	}

	void SetupLiftUpLeftSequence()
	{
		// Hops 1.5 units up in 0.5 s, then takes four legs to fixed world points. With upSpeed 3
		// the whole ride lasts 0.5 + 3 + 1.25 + 0.5 + 1 = 6.25 s at linear ease.
		LiftUpSeq = DOTween.Sequence().Append(transform.DOMove(new Vector3(myPositionX, myPositionY + 1.5f, myPositionZ), 0.5f))
		.Append(transform.DOMove(new Vector3(19.75f, 8.5f, 7.75f), upSpeed)).Append(transform.DOMove(new Vector3(18f, 6.7f, 6f), 1.25f)).Append(transform.DOMove(new Vector3(18f, 6.7f, 7.5f), 0.5f)).Append(transform.DOMove(new Vector3(18f, 25.5f, 7.5f), 1f)).SetEase(Ease.Linear);
	}

	void SetupLiftUpRightSequence()
	{
		LiftUpSeq = DOTween.Sequence().Append(transform.DOMove(new Vector3(myPositionX, myPositionY + 1.5f, myPositionZ), 0.5f))
		.Append(transform.DOMove(new Vector3(19.75f, 8.5f, 7.75f), upSpeed)).Append(transform.DOMove(new Vector3(18f, 6.7f, 6f), 1.25f)).Append(transform.DOMove(new Vector3(18f, 6.7f, 7.5f), 0.5f)).Append(transform.DOMove(new Vector3(18f, 25.5f, 7.5f), 1f)).SetEase(Ease.Linear);
	}

	void SetupLiftUponEnableLeftSequence()
	{
		// Rises 15 units above the stored start in 2 s, easing out.
		LiftUpSeq = DOTween.Sequence().Append(transform.DOMove(new Vector3(myStartPositionX, myStartPositionY + 15f, myStartPositionZ), 2f)).SetEase(Ease.OutQuad);
	}

	void SetupLiftUponEnableRightSequence()
	{
		LiftUpSeq = DOTween.Sequence().Append(transform.DOMove(new Vector3(myStartPositionX, myStartPositionY + 15f, myStartPositionZ), 2f)).SetEase(Ease.OutQuad);
	}

	IEnumerator MovingUpFromLeft(){

        // Turning the collider off first keeps further trigger contacts from restarting the ride.
        gameObject.GetComponent<BoxCollider> ().enabled = false;

		SetupLiftUpLeftSequence();

		LiftUpSeq.PlayForward();

		yield return LiftUpSeq.WaitForCompletion();

		// Hiding the object runs OnDisable, which puts the platform back at its start.
		gameObject.SetActive(false);

	}

	IEnumerator MovingUpFromRight(){

        gameObject.GetComponent<BoxCollider> ().enabled = false;

		SetupLiftUpRightSequence();

		LiftUpSeq.PlayForward();

		yield return LiftUpSeq.WaitForCompletion();

		gameObject.SetActive(false);

	}

	IEnumerator MovingUpOnEnableLeft()
	{

		SetupLiftUponEnableLeftSequence();

		LiftUpSeq.PlayForward();

		yield return LiftUpSeq.WaitForCompletion();
		// Recording here gives the ride's first hop its origin; a ride triggered before this point
		// uses the values recorded earlier.
		CheckPosition();

		Leftblock.tag = "left_edge_to_platform";
		Leftblock1.tag = "left_edge_to_platform";
		Leftblock2.tag = "left_edge_to_platform";
	}

	IEnumerator MovingUpOnEnableRight()
	{
		
		SetupLiftUponEnableRightSequence();

		LiftUpSeq.PlayForward();

		yield return LiftUpSeq.WaitForCompletion();
		CheckPosition();

		Rightblock.tag = "right_edge_to_platform";
		Rightblock1.tag = "right_edge_to_platform";
		Rightblock2.tag = "right_edge_to_platform";

	}

	void OnTriggerEnter(Collider playerCollision){
        if (playerCollision.tag == "Player")
        {
            // Each name belongs to only one group, so only the matching side's ride starts.
            if (objectName == "LeftLiftPlatform4" || objectName == "LeftLiftPlatform3" || objectName == "LeftLiftPlatform2" || objectName == "LeftLiftPlatform1")
            {
                StartCoroutine(MovingUpFromLeft());
                Leftblock.tag = "Left_edge";
                Leftblock1.tag = "Left_edge";
                Leftblock2.tag = "Left_edge";
            }
        }

        if (playerCollision.tag == "Player") {
            if (objectName == "RightLiftPlatform4" || objectName == "RightLiftPlatform3" || objectName == "RightLiftPlatform2" || objectName == "RightLiftPlatform1")
            {
                StartCoroutine(MovingUpFromRight());
                Rightblock.tag = "Right_edge";
                Rightblock1.tag = "Right_edge";
                Rightblock2.tag = "Right_edge";
            }
		}
	}

	public void StopLevel()
	{

		this.transform.position = new Vector3 (myStartPositionX, myStartPositionY, myStartPositionZ);
		this.gameObject.SetActive (false);
	}

	void OnDisable()
	{
		StopLevel ();
	}


}
