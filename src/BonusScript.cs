using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Bonus enemy that drops in from a start point, hops alternately down and right on a timer via
/// Invoke, then falls away and deactivates itself at a freshly picked start point ready for the
/// next enable.
/// </summary>
public class BonusScript : MonoBehaviour {
    public EventController EContrl;
	private float SimpleEnemyStepFreq;
	
	//Current position of Enemy
	public float myPositionX;
	public float myPositionY;
	public float myPositionZ;
	
	//Start position of Enemy
	public float myStartPositionX;
	public float myStartPositionY;
	public float myStartPositionZ;
	/// <summary>
	/// Random.Range(1, 4) on ints yields 1, 2 or 3: 2 picks start (18, 17, 6) with 7 steps, 3 picks
	/// (18, 16, 5) and 1 picks (17, 16, 6), both with 6 steps.
	/// </summary>
	public int random_number;
	
	//Position of Enemy when it is enabled
	public float myStartPositionXBeforeEnable;
	public float myStartPositionYBeforeEnable;
	public float myStartPositionZBeforeEnable;
	
	//Object of Sequence Type
	private Sequence BonusSeq;
	private Sequence BonusOnEnable;
	
	/// <summary>
	/// Number of Movement calls before the fall starts; re-chosen together with the start position.
	/// </summary>
	private int NumberOfSteps = 6;
	
	//Enemy type
	public int enemyType;
	
	//Time of Enemy stop
	private float stopTime;
	public GameObject gridTemp;
	/// <summary>
	/// Alternates between 1 (down hop) and 2 (right hop).
	/// </summary>
	private int stepNumber;
	/// <summary>
	/// Counts Movement calls since enable and decides when the fall begins.
	/// </summary>
	private int stepNumberOverAll;

	public AudioSource[] sounds;
	public AudioSource steps;
	Renderer[] rs;
	/// <summary>
	/// True during the drop-in and the fall; StartEnemyAfterPauseRoutine skips restarting movement
	/// while it is set.
	/// </summary>
	bool enemy1falling;
	public bool enemy1destroyed;

	void Awake()
	{
		sounds = GetComponents<AudioSource>();
		// Needs at least one AudioSource on this object; the first one plays the step sound.
		steps = sounds[0];
		enemy1falling = false;
		random_number = Random.Range(1, 4);
	}

	void OnEnable()
	{
		rs = GetComponentsInChildren<MeshRenderer>();
        foreach (Renderer r in rs)
        {
			r.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
	
		}
		// Step frequency and stop time are re-read on each enable, before the drop-in begins, so
		// any changes on the controller take effect from the next appearance.
		SimpleEnemyStepFreq = EContrl.BonusEnemyStepFreq;
		CheckPositionBeforeEnable();
		stopTime = EContrl.stopTime;
		// Counters must be reset here because Movement is first called only after the drop-in
		// completes.
		stepNumberOverAll = 1;
		stepNumber = 1;
		OnEnableType1();
	}
	
	public void Movement()
	{
		// The hop sequences use this snapshot as their origin, so it must be taken before a hop is
		// built.
		CheckPosition();
		if(stepNumber == 1 && enemy1destroyed == false)
			{
				MovingDownEnemyForType1Function();
				stepNumber = 2; 
				if(EventController.gamePaused == false)
				{
					steps.Play();
				}
			}
			else if(stepNumber == 2 && enemy1destroyed == false)
			{
				MovingRightEnemyForType1Function();
				stepNumber = 1;
				if(EventController.gamePaused == false)
				{
					steps.Play();
				}
			}
		
		// Trace with NumberOfSteps = 6: the count starts at 1, calls one to five raise it to 2..6
		// and schedule another call, and the sixth raises it to 7 and starts the fall, giving six
		// hops.
		stepNumberOverAll = stepNumberOverAll + 1;
		
		if(stepNumberOverAll <= NumberOfSteps)
		{
			Invoke("Movement", SimpleEnemyStepFreq);
		}
		else
		{
			StartCoroutine(FallingEnemyType1());
			stepNumberOverAll = 0;
		}
		
	}
	
	public void StopLevel()
	{
		DestroyEnemy1();
	}

	/// <summary>
	/// The playing flags are read before enemy1destroyed is set and the tweens are killed; a new
	/// start point is then picked and the object is snapped there and deactivated.
	/// </summary>
	private void DestroyEnemy1()
    {
		bool BonusSeq_isPlaying = (BonusSeq != null && BonusSeq.IsPlaying());
		bool BonusOnEnable_isPlaying = (BonusOnEnable != null && BonusOnEnable.IsPlaying());
		enemy1destroyed = true;
		CancelInvoke("Movement");
		if(BonusSeq_isPlaying)
			BonusSeq.Kill();
		if (BonusOnEnable_isPlaying)
			BonusOnEnable.Kill();

		random_number = Random.Range(1, 4);
		if (random_number == 2)
        {
			myStartPositionX = 18f;
			myStartPositionY = 17f;
			myStartPositionZ = 6f;
			NumberOfSteps = 7;
		}
		else if (random_number > 2)
        {
			myStartPositionX = 18f;
			myStartPositionY = 16f;
			myStartPositionZ = 5f;
			NumberOfSteps = 6;
		}
		else if (random_number < 2)
        {
			myStartPositionX = 17f;
			myStartPositionY = 16f;
			myStartPositionZ = 6f;
			NumberOfSteps = 6;
		}
        CheckPositionBeforeDisable();
    }

	private void DestroyEnemyOnEnable()
    {
		enemy1destroyed = true;
		CancelInvoke("Movement");
		// Deactivation waits until the drop-in tween completes.
		BonusOnEnable.OnComplete(CheckPositionBeforeDisable);
	}
	
	public void StopEnemy()
	{
		StartCoroutine(CancelInvoking());
	}
	
	/// <summary>
	/// Halts movement for stopTime seconds, then resumes with a fresh Movement call.
	/// </summary>
	IEnumerator CancelInvoking()
	{
		CancelInvoke("Movement");
	    yield return new WaitForSeconds(stopTime);
		Movement();
	}
	
	public void PauseEnemy()
	{
		if (enemy1destroyed == false)
		{
			CancelInvoke("Movement");
		}
	}
	
	public void StartEnemyAfterPause()
	{
		StartCoroutine(StartEnemyAfterPauseRoutine());
	}
	
	public IEnumerator StartEnemyAfterPauseRoutine()
	{
		if (enemy1falling == false)
		{
			// Waits for the running hop to finish so the next hop starts from where it ends.
			yield return BonusSeq.WaitForCompletion();
			Movement();
		}
	}
	
	void CheckPosition()
	{
		myPositionX = this.transform.position.x;
		myPositionY = this.transform.position.y;
		myPositionZ = this.transform.position.z;
	}
	
	private void CheckPositionBeforeEnable()
	{
		myStartPositionXBeforeEnable = this.transform.position.x;
		myStartPositionYBeforeEnable = this.transform.position.y;
		myStartPositionZBeforeEnable = this.transform.position.z;
	}

	/// <summary>
	/// Two overlapping moves form an arc: toward X-1, Y+1, then from 0.16 s settling at X-1, Y-1,
	/// while the enemy turns about Y toward the point one unit along +X.
	/// </summary>
	void SetupMoveDownSequenceForType1()
	{
		BonusSeq = DOTween.Sequence();
		BonusSeq
			.Append(transform.DOLocalMove(new Vector3(myPositionX - 1, myPositionY + 1, myPositionZ), 0.25f))
			.Insert(0.16f, transform.DOLocalMove(new Vector3(myPositionX - 1, myPositionY - 1, myPositionZ), 0.25f))
			.Insert(0.01f, transform.DOLookAt(new Vector3(myPositionX + 1, myPositionY, myPositionZ), 0.2f, AxisConstraint.Y, Vector3.up))
			.SetEase(Ease.OutQuad);
	}
	
	/// <summary>
	/// Same arc as the down hop but along -Z, facing the point one unit along +Z.
	/// </summary>
	void SetupMoveRightSequenceForType1()
	{
		BonusSeq = DOTween.Sequence();
		BonusSeq
			.Append(transform.DOLocalMove(new Vector3(myPositionX, myPositionY + 1, myPositionZ - 1), 0.25f))
			.Insert(0.16f, transform.DOLocalMove(new Vector3(myPositionX, myPositionY - 1, myPositionZ - 1), 0.25f))
			.Insert(0.01f, transform.DOLookAt(new Vector3(myPositionX, myPositionY, myPositionZ + 1), 0.2f, AxisConstraint.Y, Vector3.up))
			.SetEase(Ease.OutQuad);
	}
	
	/// <summary>
	/// A short lift, then from 0.16 s a drop of 13 units over 1.75 s.
	/// </summary>
	void SetupFallType1Sequence()
	{
		BonusSeq = DOTween.Sequence();
		BonusSeq
			.Append(transform.DOLocalMove(new Vector3(myPositionX, myPositionY + 1, myPositionZ - 1), 0.25f))
			.Insert(0.16f, transform.DOLocalMove(new Vector3(myPositionX, myPositionY - 13, myPositionZ), 1.75f));
	}
	
	void SetupOnEnableType1Sequence()
	{
		BonusOnEnable = DOTween.Sequence();
		// The drop-in lowers the enemy 10 units below the start point over 1.75 s.
		BonusOnEnable.Append(transform.DOLocalMove(new Vector3(myStartPositionX, myStartPositionY - 10, myStartPositionZ), 1.75f));
	}

	void MovingDownEnemyForType1Function()
	{
		StartCoroutine(MovingDownEnemyForType());
	}
	
	void MovingRightEnemyForType1Function()
	{
		StartCoroutine(MovingRightEnemyForType());
		SetupMoveRightSequenceForType1();
		BonusSeq.PlayForward();
	}
	
	IEnumerator MovingDownEnemyForType()
	{
		SetupMoveDownSequenceForType1();
		if(enemy1destroyed == false)
        {
			BonusSeq.PlayForward();
			yield return BonusSeq.WaitForCompletion();
		}
	}
	
	IEnumerator MovingRightEnemyForType()
	{
		MovingRightEnemyForType();
		if (enemy1destroyed == false)
		{
			BonusSeq.PlayForward();
			yield return BonusSeq.WaitForCompletion();
		}
	}
	
	IEnumerator FallingEnemyType1()
	{
		enemy1falling = true;
		CancelInvoke("Movement");
		SetupFallType1Sequence();
		BonusSeq.PlayForward();
		// Colliders stay off for the whole fall and come back on before deactivation.
		SetAllCollidersStatus(false);
		random_number = Random.Range(1, 4);
		if (random_number == 2)
		{
			myStartPositionX = 18f;
			myStartPositionY = 17f;
			myStartPositionZ = 6f;
			NumberOfSteps = 7;
		}
		else if (random_number > 2)
		{
			myStartPositionX = 18f;
			myStartPositionY = 16f;
			myStartPositionZ = 5f;
			NumberOfSteps = 6;
		}
		else if (random_number < 2)
		{
			myStartPositionX = 17f;
			myStartPositionY = 16f;
			myStartPositionZ = 6f;
			NumberOfSteps = 6;
		}
		// The new start point chosen above is only applied once the fall tween completes.
		yield return BonusSeq.WaitForCompletion();
		SetAllCollidersStatus(true);
		enemy1falling = false;
		CheckPositionBeforeDisable();
	}
	
	void OnEnableType1()
	{
		// The enemy is placed at the start point chosen before it was last deactivated.
		this.transform.position = new Vector3(myStartPositionX, myStartPositionY, myStartPositionZ);
		enemy1falling = true;
		enemy1destroyed = false;
		SetupOnEnableType1Sequence();
		SetAllCollidersStatus(true);
		BonusOnEnable.PlayForward();
		// Hopping begins only when the drop-in completes.
		BonusOnEnable.OnComplete(OnEnableCallback);
	}
	
	void OnEnableCallback()
	{
		if(enemy1destroyed == false)
			Movement();
		enemy1falling = false;
	}
	

  public void SetAllCollidersStatus(bool active){
    // Only colliders on this object are toggled, not those on its children.
    Collider[] cols = GetComponents <Collider>();
    foreach(Collider col in cols)
	{
        col.enabled = active;
	}
  }
	IEnumerator OnCollision () 
	{
		// Picks the next start point, waits half a second, then snaps there and deactivates.
		random_number = Random.Range(1, 4);
		yield return new WaitForSeconds(0.5f);
		if (random_number == 2)
		{
			myStartPositionX = 18f;
			myStartPositionY = 17f;
			myStartPositionZ = 6f;
			NumberOfSteps = 7;
		}
		else if (random_number > 2)
		{
			myStartPositionX = 18f;
			myStartPositionY = 16f;
			myStartPositionZ = 5f;
			NumberOfSteps = 6;
		}
		else if (random_number < 2)
		{
			myStartPositionX = 17f;
			myStartPositionY = 16f;
			myStartPositionZ = 6f;
			NumberOfSteps = 6;
		}
		CheckPositionBeforeDisable();
	}

/// <summary>
/// If the enemy is already at the start point it is deactivated; otherwise it is moved there and
/// the second call deactivates it.
/// </summary>
void CheckPositionBeforeDisable()
{
	if((this.transform.position == new Vector3(myStartPositionX, myStartPositionY, myStartPositionZ)))
	   {	
			this.gameObject.SetActive(false);
        }
        else
        {
			this.transform.position = new Vector3(myStartPositionX, myStartPositionY, myStartPositionZ);
          CheckPositionBeforeDisable();
        }  
}
	
	void OnTriggerEnter(Collider playerCollision)
	{
		// Touching the player stops every enemy through the controller; touching another enemy
		// stops only this one.
		if(playerCollision.tag == "Player")
		{		
		    EContrl.StopAllEnemies();
			StopLevel();
		}
		else if(playerCollision.tag == "Enemy1" | playerCollision.tag == "Enemy2" | playerCollision.tag == "Enemy3" | playerCollision.tag == "Seeking_enemy")
		{
			StopLevel();
		}
	}
}
