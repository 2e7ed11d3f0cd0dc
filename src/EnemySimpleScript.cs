/*
 * Drives one of three kinds of hopping enemy, picked by the GameObject's name "EnemyType1",
 * "EnemyType2" or "EnemyType3", through a cycle of entering, hopping, leaving and being removed,
 * with all motion done by DOTween sequences. On enable the object is placed at its start point and
 * plays an entry tween. That tween's completion callback starts Movement, which snapshots the
 * position, builds and plays a hop in one of two alternating directions, and reschedules itself
 * with Invoke until NumberOfSteps hops are done. A fall tween then carries the enemy off, a random
 * start point and step count are chosen for next time, and the object teleports there and
 * deactivates. Trigger hits or outside calls run a destroy coroutine that cancels pending hops,
 * kills the running tween, optionally plays a punch rotation, and deactivates the same way; the
 * enemyNfalling flags steer how pause, resume and stop calls behave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
// FOR ANIMATION SYSTEM
using DG.Tweening;

public class EnemySimpleScript : MonoBehaviour
{
		/// <summary>
		/// Supplies the hop interval read on each enable and the bonusstoptimeenabled flag checked
		/// after entry; it must be assigned before the object is enabled, or OnEnable throws.
		/// </summary>
		public EventController EContrl;

		/// <summary>
		/// Seconds between hops, copied from EContrl in every OnEnable, so changes on the
		/// controller take effect only on the next activation.
		/// </summary>
		private float SimpleEnemyStepFreq;

		/// <summary>
		/// Hops before the exit fall. Each fall rewrites it to 6 or 7 together with the next start
		/// point.
		/// </summary>
		public int NumberOfSteps = 6;
		/// <summary>
		/// Position snapshot taken by CheckPosition at the start of each hop; every hop and fall
		/// target is an offset from it.
		/// </summary>
		public float myPositionX;
		public float myPositionY;
		public float myPositionZ;
		/// <summary>
		/// Point the object is moved to in OnEnable and teleported back to before deactivating;
		/// each exit fall overwrites it with one of three preset points.
		/// </summary>
		public float myStartPositionX;
		public float myStartPositionY;
		public float myStartPositionZ;
		/// <summary>
		/// Set false when an entry tween starts and true when the enemy falls off or is destroyed.
		/// </summary>
		public bool enemy1destroyed = true;
		public bool enemy2destroyed = true;
		public bool enemy3destroyed = true;
		/// <summary>
		/// Integer in 1..3, because Random.Range with int arguments excludes the upper bound; each
		/// value selects one preset start point in the fall methods.
		/// </summary>
		public int random_number;
		/// <summary>
		/// Recorded in OnEnable right after the object is placed at its start point.
		/// </summary>
		public float myStartPositionXBeforeEnable;
		public float myStartPositionYBeforeEnable;
		public float myStartPositionZBeforeEnable;

		/// <summary>
		/// Latest hop tween per type; rebuilt on every hop, so the field always refers to the most
		/// recent one.
		/// </summary>
		private Sequence SimpleEnemyMUpSeq1;
		private Sequence SimpleEnemyMUpSeq2;
		private Sequence SimpleEnemyMUpSeq3;
		/// <summary>
		/// Shared by the entry tween built on enable and the exit fall, so destroy and resume code
		/// inspect whichever of the two was built last.
		/// </summary>
		private Sequence SimpleEnemyFallingType1;
		private Sequence SimpleEnemyFallingType2;
		private Sequence SimpleEnemyFallingType3;
		/// <summary>
		/// Punch-rotation tweens played when an enemy is destroyed with animation.
		/// </summary>
		private Sequence DestrEnemy1;
		private Sequence DestrEnemy2;
		private Sequence DestrEnemy3;

		public int enemyType;

		public GameObject gridTemp;
		/// <summary>
		/// Alternates between 1 and 2 to pick which of the type's two hop directions comes next.
		/// </summary>
		private int stepNumber;
		/// <summary>
		/// Hop counter for the current run, compared against NumberOfSteps.
		/// </summary>
		public int stepNumberOverAll;

		/// <summary>
		/// Cached name that every branch matches against the three type names; an object with any
		/// other name never starts hopping.
		/// </summary>
		private string objectName;

		public AudioSource[] sounds;

		public AudioSource steps;
		public AudioSource enterscene;
		public AudioSource whoosh;

		/// <summary>
		/// True while an entry, exit fall or destroy punch runs instead of a hop; cleared by that
		/// type's tween callback or destroy coroutine.
		/// </summary>
		public bool enemy1falling;
		public bool enemy2falling;
		public bool enemy3falling;

		/// <summary>
		/// Mesh renderers gathered only in OnEnable's EnemyType1 branch, whose shadows are switched
		/// on there and off in DestroyEnemy1.
		/// </summary>
		private Renderer[] rs;

		void Awake ()
		{
				// Relies on the order of AudioSource components: the first three become step,
				// entry and whoosh sounds, and fewer than three throws.
				sounds = GetComponents<AudioSource> ();
				steps = sounds [0];
				enterscene = sounds [1];
				whoosh = sounds [2];
				random_number = Random.Range (1, 4);
		}

		void OnEnable ()
		{
				// Places the object at the start point first, so the entry tween begins from where
				// the last exit fall or the Inspector set it.
				transform.position = new Vector3 (myStartPositionX, myStartPositionY, myStartPositionZ);
				// Set for all types so that the stop, pause and resume methods treat an entering
				// enemy as not hopping.
				enemy1falling = true;
				enemy2falling = true;
				enemy3falling = true;
				SimpleEnemyStepFreq = EContrl.SimpleEnemyStepFreq;
				CheckPositionBeforeEnable ();
				objectName = gameObject.name;                
				// Restarts count and direction, since a fall leaves stepNumberOverAll at 0 and
				// stepNumber at whichever phase came last.
				stepNumberOverAll = 1;
				stepNumber = 1;

				if (objectName == "EnemyType1") {
						OnEnableType1 ();
						rs = GetComponentsInChildren<MeshRenderer> ();
						foreach (Renderer r in rs) {
								r.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
						}

				} else if (objectName == "EnemyType2") {
						OnEnableType2 ();
				} else if (objectName == "EnemyType3") {
						OnEnableType3 ();
				}

		}

		/// <summary>
		/// Performs one hop and schedules the next. It builds and plays the hop for the object's
		/// type in the direction given by stepNumber, then flips stepNumber. Invoke by method name
		/// re-enters here after SimpleEnemyStepFreq seconds until the count passes NumberOfSteps,
		/// when the exit fall starts instead. Each pending Invoke is cleared by
		/// CancelInvoke("Movement") in the stop, pause, fall and destroy paths.
		/// </summary>
		public void Movement ()
		{
				// Hop targets are offsets from this snapshot, so it must be taken before a Setup
				// method builds the tween.
				CheckPosition ();
				if (objectName == "EnemyType1") {
						// Type1 alternates a net move of x-1,y-1 with one of z-1,y-1.
						if (stepNumber == 1) {
								MovingDownEnemyForType1 ();
								stepNumber = 2;
								if (gameObject.activeSelf) {
										steps.Play ();
								}
						} else {
								MovingRightEnemyForType1 ();
								stepNumber = 1;
								if (gameObject.activeSelf) {
										steps.Play ();
								}
						}
				} else if (objectName == "EnemyType2") {
						// Type2 alternates x+1,y+1 with x+1,z-1.
						if (stepNumber == 1) {
								MovingUpEnemyForType2 ();
								stepNumber = 2;
								if (gameObject.activeSelf) {
										steps.Play ();
								}
						} else {
								MovingLeftEnemyForType2 ();
								stepNumber = 1;
								if (gameObject.activeSelf) {
										steps.Play ();
								}
						}
				} else if (objectName == "EnemyType3") {
						// Type3 alternates x-1,z+1 with y+1,z+1.
						if (stepNumber == 1) {
								MovingLeftEnemyForType3 ();
								stepNumber = 2;
								if (gameObject.activeSelf) {
										steps.Play ();
								}
						} else {
								MovingUpEnemyForType3 ();
								stepNumber = 1;
								if (gameObject.activeSelf) {
										steps.Play ();
								}
						}
				}       

				stepNumberOverAll = stepNumberOverAll + 1;

				// Example with NumberOfSteps 6: the count starts at 1, so the calls raising it to
				// 2..6 reschedule. The sixth call raises it to 7 and starts the fall right after
				// that hop, without waiting another interval.
				if (stepNumberOverAll <= NumberOfSteps) {
						Invoke ("Movement", SimpleEnemyStepFreq);
				} else {
						if (objectName == "EnemyType1" && gameObject.activeSelf) {
								FallingEnemyType1 ();
						} else if (objectName == "EnemyType2" && gameObject.activeSelf) {
								FallingEnemyType2 ();
						} else if (objectName == "EnemyType3" && gameObject.activeSelf) {
								FallingEnemyType3 ();
						}
						stepNumberOverAll = 0;
				}
		}

		/// <summary>
		/// Public entry points for the destroy coroutines: true skips the punch animation and
		/// deactivates at once, false plays it first.
		/// </summary>
		public void StartDestroyEnemy1 (bool enemy1endlevel1)
		{
				StartCoroutine (DestroyEnemy1 (enemy1endlevel1));
		}

		public void StartDestroyEnemy2 (bool enemy2endlevel2)
		{
				StartCoroutine (DestroyEnemy2 (enemy2endlevel2));
		}

		public void StartDestroyEnemy3 (bool enemy3endlevel3)
		{
				StartCoroutine (DestroyEnemy3 (enemy3endlevel3));
		}

		/// <summary>
		/// Destroys EnemyType1 and stops further hops. It kills whichever of the hop or fall tween
		/// is playing without completing it, so that tween's OnComplete callback (which would start
		/// hopping or deactivate) never runs. It then plays or skips the punch rotation before
		/// teleporting to the start point and deactivating. Shadows go off here and come back on in
		/// the next OnEnable.
		/// </summary>
		IEnumerator DestroyEnemy1 (bool enemy1endlevel)
		{
				// Playing state is read before anything is killed; the fall tween is checked only
				// when no hop is playing, so at most one tween is killed.
				bool IsPlaying = SimpleEnemyMUpSeq1 != null && SimpleEnemyMUpSeq1.IsPlaying ();
				bool IsPlayingEnable = false;
				if (!IsPlaying) {
						IsPlayingEnable = SimpleEnemyFallingType1 != null && SimpleEnemyFallingType1.IsPlaying ();
				}
				enemy1destroyed = true;
				// rs is assigned only in OnEnable's EnemyType1 branch, so this loop needs the
				// object to have been enabled under that name.
				foreach (Renderer r in rs) {
						r.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
				}
				CancelInvoke ("Movement");
				if (IsPlaying) {
						SimpleEnemyMUpSeq1.Kill (false);
				} else if (IsPlayingEnable) {
						SimpleEnemyFallingType1.Kill (false);
				}
				if (!enemy1endlevel) {
						SetupDestroyEnemy1 ();
						// The collider stays off while the punch plays so the dying enemy triggers
						// no further hits, then is switched back on for its next activation.
						gameObject.GetComponent<CapsuleCollider> ().enabled = false;
						// SetupDestroyEnemy1 starts a coroutine that runs synchronously up to its
						// first yield, so DestrEnemy1 has already been built and started by this
						// point.
						bool DeadisActive = DestrEnemy1.IsActive ();                
						if (DeadisActive) {
								yield return DestrEnemy1.WaitForCompletion ();
						}
						gameObject.GetComponent<CapsuleCollider> ().enabled = true;
						// Clears the punch rotation before the object is reset and deactivated.
						transform.rotation = Quaternion.identity;
				}
				CheckPositionBeforeDisable ();
		}

		/// <summary>
		/// Same as DestroyEnemy1 for EnemyType2, without the shadow change; here collider and
		/// rotation are reset after the branch, so they are also reset when the animation is
		/// skipped.
		/// </summary>
		IEnumerator DestroyEnemy2 (bool enemy2endlevel)
		{
				bool IsPlaying = SimpleEnemyMUpSeq2 != null && SimpleEnemyMUpSeq2.IsPlaying ();
				bool IsPlayingEnable = false;
				if (!IsPlaying) {
						IsPlayingEnable = SimpleEnemyFallingType2 != null && SimpleEnemyFallingType2.IsPlaying ();
				}
				enemy2destroyed = true;
				CancelInvoke ("Movement");
				if (IsPlaying) {
						SimpleEnemyMUpSeq2.Kill (false);
				} else if (IsPlayingEnable) {
						SimpleEnemyFallingType2.Kill (false);
				}
				if (!enemy2endlevel) {
						SetupDestroyEnemy2 ();
						gameObject.GetComponent<CapsuleCollider> ().enabled = false;
						bool DeadisActive = DestrEnemy2.IsActive ();
						if (DeadisActive) {
								yield return DestrEnemy2.WaitForCompletion ();
						}
				}
				gameObject.GetComponent<CapsuleCollider> ().enabled = true;
				transform.rotation = Quaternion.identity;
				CheckPositionBeforeDisable ();          
		}

		/// <summary>
		/// Same as DestroyEnemy2 for EnemyType3.
		/// </summary>
		IEnumerator DestroyEnemy3 (bool enemy3endlevel)
		{
				bool IsPlaying = SimpleEnemyMUpSeq3 != null && SimpleEnemyMUpSeq3.IsPlaying ();
				bool IsPlayingEnable = false;
				if (!IsPlaying) {
						IsPlayingEnable = SimpleEnemyFallingType3 != null && SimpleEnemyFallingType3.IsPlaying ();
				}
				enemy3destroyed = true;
				CancelInvoke ("Movement");
				if (IsPlaying) {
						SimpleEnemyMUpSeq3.Kill (false);
				} else if (IsPlayingEnable) {
						SimpleEnemyFallingType3.Kill (false);
				}
				if (!enemy3endlevel) {
						SetupDestroyEnemy3 ();
						gameObject.GetComponent<CapsuleCollider> ().enabled = false;
						bool DeadisActive = DestrEnemy3.IsActive ();
						if (DeadisActive) {
								yield return DestrEnemy3.WaitForCompletion ();
						}
				}               
				transform.rotation = Quaternion.identity;
				gameObject.GetComponent<CapsuleCollider> ().enabled = true;
				CheckPositionBeforeDisable ();
		}

		/// <summary>
		/// Cancels the pending hop only while the enemy is hopping; during an entry, fall or punch
		/// the flag is true and nothing is cancelled.
		/// </summary>
		public void StopEnemy1 ()
		{
				if (!enemy1falling) {
						CancelInvoke ("Movement");
				}
		}

		public void StopEnemy2 ()
		{
				if (!enemy2falling) {
						CancelInvoke ("Movement");
				}
		}

		public void StopEnemy3 ()
		{
				if (!enemy3falling) {
						CancelInvoke ("Movement");
				}
		}

		/// <summary>
		/// Cancels the next scheduled hop but lets a hop already playing finish.
		/// </summary>
		public void PauseEnemy ()
		{
				CancelInvoke ("Movement");
		}

		public void StartEnemyAfterPause ()
		{
				StartCoroutine (StartEnemyAfterPauseRoutine ());
		}

		/// <summary>
		/// Resumes after PauseEnemy. For an enemy that is not falling, it waits for the current hop
		/// tween to finish and then calls Movement, which continues the same step count. A falling
		/// enemy is not resumed here.
		/// </summary>
		public IEnumerator StartEnemyAfterPauseRoutine ()
		{
				if (objectName == "EnemyType1" && !enemy1falling) {
						yield return SimpleEnemyMUpSeq1.WaitForCompletion ();
						Movement ();
				} else if (objectName == "EnemyType2" && !enemy2falling) {
						yield return SimpleEnemyMUpSeq2.WaitForCompletion ();
						Movement ();
				} else if (objectName == "EnemyType3" && !enemy3falling) {
						yield return SimpleEnemyMUpSeq3.WaitForCompletion ();
						Movement ();
				}
		}

		/// <summary>
		/// Variant that waits for whichever tween is current (the hop when not falling, the entry
		/// or fall tween when falling) and then calls Movement in every case.
		/// </summary>
		public IEnumerator StartEnemyAfterPauseRoutine1 ()
		{
				if (objectName == "EnemyType1") {
						if (!enemy1falling) {
								yield return SimpleEnemyMUpSeq1.WaitForCompletion ();
						} else {
								yield return SimpleEnemyFallingType1.WaitForCompletion ();
						}
				} else if (objectName == "EnemyType2") {
						if (!enemy2falling) {
								yield return SimpleEnemyMUpSeq2.WaitForCompletion ();
						} else {
								yield return SimpleEnemyFallingType2.WaitForCompletion ();
						}
				} else if (objectName == "EnemyType3") {
						if (!enemy3falling) {
								yield return SimpleEnemyMUpSeq3.WaitForCompletion ();
						} else {
								yield return SimpleEnemyFallingType3.WaitForCompletion ();
						}
				}
				Movement ();
		}

		/// <summary>
		/// Copies the world position into myPositionX/Y/Z for the hop and fall builders.
		/// </summary>
		private void CheckPosition ()
		{
				myPositionX = transform.position.x;
				myPositionY = transform.position.y;
				myPositionZ = transform.position.z;
		}

		private void CheckPositionBeforeEnable ()
		{
				myStartPositionXBeforeEnable = transform.position.x;
				myStartPositionYBeforeEnable = transform.position.y;
				myStartPositionZBeforeEnable = transform.position.z;
		}

		/// <summary>
		/// Each hop builder follows one pattern. A 0.25 s move goes to a waypoint, and a second
		/// 0.25 s move to the landing point is inserted at 0.16 s so the two overlap into an arc. A
		/// turn is inserted at 0.01 s, so a hop lasts 0.41 s. Here the waypoint is x-1,y+1 and the
		/// landing point is x-1,y-1.
		/// </summary>
		void SetupMoveDownSequenceForType1 ()
		{
				SimpleEnemyMUpSeq1 = DOTween.Sequence ();

				SimpleEnemyMUpSeq1.Append (transform.DOLocalMove (new Vector3 (myPositionX - 1, myPositionY + 1, myPositionZ), 0.25f)).Insert (0.16f, transform.DOLocalMove (new Vector3 (myPositionX - 1, myPositionY - 1, myPositionZ), 0.25f)).Insert (0.01f, transform.DOLookAt (new Vector3 (myPositionX + 1, myPositionY, myPositionZ), 0.20f, AxisConstraint.Y, Vector3.up)).SetEase (Ease.OutQuad);
		}

		/// <summary>
		/// Rises through y+1,z-1 and lands at y-1,z-1, turning to look at the point one unit along
		/// +z from the snapshot.
		/// </summary>
		void SetupMoveRightSequenceForType1 ()
		{
				SimpleEnemyMUpSeq1 = DOTween.Sequence ();

				SimpleEnemyMUpSeq1.Append (transform.DOLocalMove (new Vector3 (myPositionX, myPositionY + 1, myPositionZ - 1), 0.25f)).Insert (0.16f, transform.DOLocalMove (new Vector3 (myPositionX, myPositionY - 1, myPositionZ - 1), 0.25f)).Insert (0.01f, transform.DOLookAt (new Vector3 (myPositionX, myPositionY, myPositionZ + 1), 0.20f, AxisConstraint.Y, Vector3.up)).SetEase (Ease.OutQuad);
		}

		/// <summary>
		/// Shifts 1.5 along -z, then lands at x+1,z-1 while rotating to 270 degrees about x.
		/// </summary>
		void SetupMoveLeftSequenceForType2 ()
		{
				SimpleEnemyMUpSeq2 = DOTween.Sequence ();

				SimpleEnemyMUpSeq2.Append (transform.DOLocalMove (new Vector3 (myPositionX, myPositionY, myPositionZ - 1.5f), 0.25f)).Insert (0.16f, transform.DOLocalMove (new Vector3 (myPositionX + 1, myPositionY, myPositionZ - 1), 0.25f)).Insert (0.01f, transform.DORotate (new Vector3 (270, 0, 0), 0.25f)).SetEase (Ease.OutQuad);
		}

		/// <summary>
		/// Rises 1.5, then lands at x+1,y+1 while rotating back to zero, undoing the other hop's
		/// turn.
		/// </summary>
		void SetupMoveUpSequenceForType2 ()
		{
				SimpleEnemyMUpSeq2 = DOTween.Sequence ();

				SimpleEnemyMUpSeq2.Append (transform.DOLocalMove (new Vector3 (myPositionX, myPositionY + 1.5f, myPositionZ), 0.25f)).Insert (0.16f, transform.DOLocalMove (new Vector3 (myPositionX + 1, myPositionY + 1, myPositionZ), 0.25f)).Insert (0.01f, transform.DORotate (new Vector3 (0, 0, 0), 0.25f)).SetEase (Ease.OutQuad);
		}

		/// <summary>
		/// Both Type3 hops pass through z-1.5 and look at the snapshot point itself; this one lands
		/// at x-1,z+1.
		/// </summary>
		void SetupMoveLeftSequenceForType3 ()
		{
				SimpleEnemyMUpSeq3 = DOTween.Sequence ();

				SimpleEnemyMUpSeq3.Append (transform.DOLocalMove (new Vector3 (myPositionX, myPositionY, myPositionZ - 1.5f), 0.25f)).Insert (0.16f, transform.DOLocalMove (new Vector3 (myPositionX - 1, myPositionY, myPositionZ + 1), 0.25f)).Insert (0.01f, transform.DOLookAt (new Vector3 (myPositionX, myPositionY, myPositionZ), 0.20f, AxisConstraint.Y, Vector3.left)).SetEase (Ease.OutQuad);
		}

		/// <summary>
		/// Lands at y+1,z+1 after the same z-1.5 waypoint.
		/// </summary>
		void SetupMoveUpSequenceForType3 ()
		{
				SimpleEnemyMUpSeq3 = DOTween.Sequence ();

				SimpleEnemyMUpSeq3.Append (transform.DOLocalMove (new Vector3 (myPositionX, myPositionY, myPositionZ - 1.5f), 0.25f)).Insert (0.16f, transform.DOLocalMove (new Vector3 (myPositionX, myPositionY + 1, myPositionZ + 1), 0.25f)).Insert (0.01f, transform.DOLookAt (new Vector3 (myPositionX, myPositionY, myPositionZ), 0.20f, AxisConstraint.Y, Vector3.up)).SetEase (Ease.OutQuad);
		}

		/// <summary>
		/// Exit fall for Type1: a 0.25 s lift to y+1,z-1, then a 1.75 s drop to y-11 inserted at
		/// 0.16 s, about 1.91 s in all.
		/// </summary>
		void SetupFallType1Sequence ()
		{
				SimpleEnemyFallingType1 = DOTween.Sequence ();

				SimpleEnemyFallingType1.Append (transform.DOLocalMove (new Vector3 (myPositionX, myPositionY + 1, myPositionZ - 1), 0.25f)).Insert (0.16f, transform.DOLocalMove (new Vector3 (myPositionX, myPositionY - 11, myPositionZ), 1.75f));
		}

		/// <summary>
		/// Type2 leaves along +x: a lift of 1.5 in y, then a 1.75 s move to x+15,z+1.
		/// </summary>
		void SetupFallEnemyType2Sequence ()
		{
				SimpleEnemyFallingType2 = DOTween.Sequence ();

				SimpleEnemyFallingType2.Append (transform.DOLocalMove (new Vector3 (myPositionX, myPositionY + 1.5f, myPositionZ), 0.25f)).Insert (0.16f, transform.DOLocalMove (new Vector3 (myPositionX + 15, myPositionY, myPositionZ + 1), 1.75f));
		}

		/// <summary>
		/// Type3 leaves along +z, ending at x+1,z+15.
		/// </summary>
		void SetupFallEnemyType3Sequence ()
		{
				SimpleEnemyFallingType3 = DOTween.Sequence ();

				SimpleEnemyFallingType3.Append (transform.DOLocalMove (new Vector3 (myPositionX, myPositionY + 1.5f, myPositionZ + 1), 0.25f)).Insert (0.16f, transform.DOLocalMove (new Vector3 (myPositionX + 1, myPositionY, myPositionZ + 15), 1.75f));
		}

		void SetupDestroyEnemy1 ()
		{
				StartCoroutine (CorrutinDestrEnemy1 ());
		}

		/// <summary>
		/// Keeps the falling flag true for the one second the punch lasts, so StopEnemy1 and
		/// StopLevelWitOrWithouthAnimation treat the enemy as busy; DestroyEnemy1 waits on the same
		/// tween.
		/// </summary>
		IEnumerator CorrutinDestrEnemy1 ()
		{
				enemy1falling = true;
				DestrEnemy1 = DOTween.Sequence ();

				DestrEnemy1.Append (transform.DOPunchRotation (new Vector3 (90, 180, 90), 1f, 5, 1.0f));
				DestrEnemy1.PlayForward ();
				yield return DestrEnemy1.WaitForCompletion ();

				enemy1falling = false;
		}

		void SetupDestroyEnemy2 ()
		{
				StartCoroutine (CorrutinDestrEnemy2 ());
		}

		IEnumerator CorrutinDestrEnemy2 ()
		{
				enemy2falling = true;
				DestrEnemy2 = DOTween.Sequence ();

				DestrEnemy2.Append (transform.DOPunchRotation (new Vector3 (90, 180, 90), 1f, 5, 1.0f));
				DestrEnemy2.PlayForward ();
				yield return DestrEnemy2.WaitForCompletion ();

				enemy2falling = false;
		}

		void SetupDestroyEnemy3 ()
		{
				StartCoroutine (CorrutinDestrEnemy3 ());
		}

		IEnumerator CorrutinDestrEnemy3 ()
		{
				enemy3falling = true;
				DestrEnemy3 = DOTween.Sequence ();

				DestrEnemy3.Append (transform.DOPunchRotation (new Vector3 (90, 180, 90), 1f, 5, 1.0f));
				DestrEnemy3.PlayForward ();
				yield return DestrEnemy3.WaitForCompletion ();

				enemy3falling = false;
		}

		/// <summary>
		/// Entry tweens move for 1.75 s from where OnEnable placed the object to a point derived
		/// from the start point: 10 down for Type1, 8 along +x for Type2, 8 along +z for Type3.
		/// They reuse the fall fields, so destroy code can kill an entry in progress.
		/// </summary>
		void SetupOnEnableType1Sequence ()
		{               
				SimpleEnemyFallingType1 = DOTween.Sequence ();

				SimpleEnemyFallingType1.Append (transform.DOLocalMove (new Vector3 (myStartPositionX, myStartPositionY - 10, myStartPositionZ), 1.75f));
		}

		void SetupOnEnableType2Sequence ()
		{               
				SimpleEnemyFallingType2 = DOTween.Sequence ();

				SimpleEnemyFallingType2.Append (transform.DOLocalMove (new Vector3 (myStartPositionX + 8, myStartPositionY, myStartPositionZ), 1.75f));
		}

		void SetupOnEnableType3Sequence ()
		{               
				SimpleEnemyFallingType3 = DOTween.Sequence ();

				SimpleEnemyFallingType3.Append (transform.DOLocalMove (new Vector3 (myStartPositionX, myStartPositionY, myStartPositionZ + 8), 1.75f));
		}

		void MovingUpEnemyForType2 ()
		{
				SetupMoveUpSequenceForType2 ();
				SimpleEnemyMUpSeq2.PlayForward ();
		}

		void MovingDownEnemyForType1 ()
		{
				SetupMoveDownSequenceForType1 ();
				SimpleEnemyMUpSeq1.PlayForward ();
		}

		void MovingRightEnemyForType1 ()
		{
				SetupMoveRightSequenceForType1 ();
				SimpleEnemyMUpSeq1.PlayForward ();
		}

		void MovingLeftEnemyForType2 ()
		{
				SetupMoveLeftSequenceForType2 ();
				SimpleEnemyMUpSeq2.PlayForward ();
		}

		void MovingLeftEnemyForType3 ()
		{
				SetupMoveLeftSequenceForType3 ();
				SimpleEnemyMUpSeq3.PlayForward ();
		}

		void MovingUpEnemyForType3 ()
		{
				SetupMoveUpSequenceForType3 ();
				SimpleEnemyMUpSeq3.PlayForward ();
		}

		/// <summary>
		/// Starts the exit: marks the enemy falling and destroyed, cancels hops, plays the fall and
		/// picks where the next activation begins. random_number 1, 2 or 3 meets exactly one of the
		/// &lt;2, ==2 and &gt;2 branches; for example, 2 gives start 18,17,6 with seven hops.
		/// </summary>
		void FallingEnemyType1 ()
		{
				enemy1falling = true;
				enemy1destroyed = true;
				CancelInvoke ("Movement");
				SetupFallType1Sequence ();
				SimpleEnemyFallingType1.PlayForward ();
				random_number = Random.Range (1, 4);
				if (random_number == 2) {
						myStartPositionX = 18;
						myStartPositionY = 17;
						myStartPositionZ = 6;
						NumberOfSteps = 7;
				} else if (random_number > 2) {
						myStartPositionX = 18;
						myStartPositionY = 16;
						myStartPositionZ = 5;
						NumberOfSteps = 6;
				} else if (random_number < 2) {
						myStartPositionX = 17;
						myStartPositionY = 16;
						myStartPositionZ = 6;
						NumberOfSteps = 6;
				}
				// When the fall finishes, the callback clears the flag and teleports the object to
				// the newly chosen start point before deactivating it.
				SimpleEnemyFallingType1.OnComplete (OnFallingCallback1);
		}

		void OnFallingCallback1 ()
		{
				enemy1falling = false;
				CheckPositionBeforeDisable();
		}

		/// <summary>
		/// Same as FallingEnemyType1 for Type2; here the value 3 gives seven hops.
		/// </summary>
		void FallingEnemyType2 ()
		{       
				enemy2falling = true;
				enemy2destroyed = true;
				CancelInvoke ("Movement");
				SetupFallEnemyType2Sequence ();
				SimpleEnemyFallingType2.PlayForward ();
				random_number = Random.Range (1, 4);
				if (random_number == 2) {
						myStartPositionX = 4;
						myStartPositionY = 0;
						myStartPositionZ = 5;
						NumberOfSteps = 6;
				} else if (random_number > 2) {
						myStartPositionX = 3;
						myStartPositionY = 0;
						myStartPositionZ = 6;
						NumberOfSteps = 7;
				} else if (random_number < 2) {
						myStartPositionX = 4;
						myStartPositionY = 1;
						myStartPositionZ = 6;
						NumberOfSteps = 6;
				}
				SimpleEnemyFallingType2.OnComplete (OnFallingCallback2);
		}

		void OnFallingCallback2 ()
		{
				enemy2falling = false;
				CheckPositionBeforeDisable();
		}

		/// <summary>
		/// Same for Type3; here the value 1 gives seven hops.
		/// </summary>
		void FallingEnemyType3 ()
		{
				enemy3falling = true;
				enemy3destroyed = true;
				CancelInvoke ("Movement");
				SetupFallEnemyType3Sequence ();
				SimpleEnemyFallingType3.PlayForward ();
				random_number = Random.Range (1, 4);
				if (random_number == 2) {
						myStartPositionX = 17;
						myStartPositionY = 0;
						myStartPositionZ = -8;
						NumberOfSteps = 6;
				} else if (random_number > 2) {
						myStartPositionX = 18;
						myStartPositionY = 1;
						myStartPositionZ = -8;
						NumberOfSteps = 6;
				} else if (random_number < 2) {
						myStartPositionX = 18;
						myStartPositionY = 0;
						myStartPositionZ = -9;
						NumberOfSteps = 7;
				}
				SimpleEnemyFallingType3.OnComplete (OnFallingCallback3);
		}

		void OnFallingCallback3 ()
		{
				enemy3falling = false;
				CheckPositionBeforeDisable();
		}

		/// <summary>
		/// Teleports to the stored start point and deactivates. After the position is assigned, the
		/// recursive call compares equal under Vector3's approximate == and deactivates.
		/// Deactivation also ends any coroutine still running on this object.
		/// </summary>
		private void CheckPositionBeforeDisable ()
		{
				if (transform.position == new Vector3 (myStartPositionX, myStartPositionY, myStartPositionZ)) {
						gameObject.SetActive (false);
				} else {
						transform.position = new Vector3 (myStartPositionX, myStartPositionY, myStartPositionZ);
						CheckPositionBeforeDisable ();
				}
		}

		/// <summary>
		/// Entry for Type1: clears destroyed, makes sure the capsule collider is on, plays the
		/// entry tween with a whoosh, and hands over to OnEnable1Callback when it completes.
		/// </summary>
		void OnEnableType1 ()
		{
				enemy1falling = true;
				enemy1destroyed = false;
				if (!gameObject.GetComponent<CapsuleCollider> ().enabled) {
						gameObject.GetComponent<CapsuleCollider> ().enabled = true;
				}

				SetupOnEnableType1Sequence ();

				SimpleEnemyFallingType1.PlayForward ();
				if (gameObject.activeSelf) {
						whoosh.Play ();
				}
				SimpleEnemyFallingType1.OnComplete (OnEnable1Callback);
		}

		/// <summary>
		/// Ends the entry by clearing the falling flag and starting hops. When the controller's
		/// bonusstoptimeenabled is set, no hop is scheduled here.
		/// </summary>
		void OnEnable1Callback ()
		{
				if (gameObject.activeSelf) {
						enterscene.Play ();
				}
				enemy1falling = false;
				if (!EContrl.bonusstoptimeenabled) {
						Movement ();
				}
		}

		/// <summary>
		/// Same entry steps as OnEnableType1, for Type2.
		/// </summary>
		void OnEnableType2 ()
		{
				enemy2falling = true;
				enemy2destroyed = false;
				if (!gameObject.GetComponent<CapsuleCollider> ().enabled) {
						gameObject.GetComponent<CapsuleCollider> ().enabled = true;
				}

				SetupOnEnableType2Sequence ();

				SimpleEnemyFallingType2.PlayForward ();
				if (gameObject.activeSelf) {
						whoosh.Play ();
				}
				SimpleEnemyFallingType2.OnComplete (OnEnable2Callback);
		}

		/// <summary>
		/// Same as OnEnable1Callback, for Type2.
		/// </summary>
		void OnEnable2Callback ()
		{
				if (gameObject.activeSelf) {
						enterscene.Play ();
				}
				enemy2falling = false;
				if (!EContrl.bonusstoptimeenabled) {
						Movement ();
				}
		}

		/// <summary>
		/// Same entry steps as OnEnableType1, for Type3.
		/// </summary>
		void OnEnableType3 ()
		{
				enemy3falling = true;
				enemy3destroyed = false;
				if (!gameObject.GetComponent<CapsuleCollider> ().enabled) {
						gameObject.GetComponent<CapsuleCollider> ().enabled = true;
				}

				SetupOnEnableType3Sequence ();

				SimpleEnemyFallingType3.PlayForward ();
				if (gameObject.activeSelf) {
						whoosh.Play ();
				}
				SimpleEnemyFallingType3.OnComplete (OnEnable3Callback);
		}

		/// <summary>
		/// Same as OnEnable1Callback, for Type3.
		/// </summary>
		void OnEnable3Callback ()
		{
				if (gameObject.activeSelf) {
						enterscene.Play ();
				}
				enemy3falling = false;
				if (!EContrl.bonusstoptimeenabled) {
						Movement ();
				}
		}
        
		/// <summary>
		/// Enables or disables every Collider component on this GameObject itself; colliders on
		/// children are not touched.
		/// </summary>
		public void SetAllCollidersStatus(bool active)
    	{
        	foreach (Collider colliders in GetComponents<Collider>())
        	{
            	colliders.enabled = active;
        	}
    	}
        

		/// <summary>
		/// A collider tagged Seeking_enemy destroys this enemy with animation, whatever its type.
		/// Otherwise each type is destroyed by one other tag in a cycle: Type1 by Enemy2, Type2 by
		/// Enemy3, Type3 by Enemy1.
		/// </summary>
		void OnTriggerEnter (Collider playerCollision)
		{
				if (playerCollision.tag == "Seeking_enemy") {
						StopLevelWithAnimation ();
				} else if (playerCollision.tag == "Enemy2" && objectName == "EnemyType1") {
						StartCoroutine (DestroyEnemy1 (false));

				} else if (playerCollision.tag == "Enemy3" && objectName == "EnemyType2") {
						StartCoroutine (DestroyEnemy2 (false));

				} else if (playerCollision.tag == "Enemy1" && objectName == "EnemyType3") {
						StartCoroutine (DestroyEnemy3 (false));
				}
		}

		/// <summary>
		/// Removes an active enemy at once without the punch; the three checks are separate, but
		/// the name matches at most one.
		/// </summary>
		public void StopLevel ()
		{
				if (objectName == "EnemyType1" && gameObject.activeSelf) {
						StartCoroutine (DestroyEnemy1 (true));
				} 
				if (objectName == "EnemyType2" && gameObject.activeSelf) {
						StartCoroutine (DestroyEnemy2 (true));
				} 
				if (objectName == "EnemyType3" && gameObject.activeSelf) {
						StartCoroutine (DestroyEnemy3 (true));
				} 
		}

		/// <summary>
		/// Same as StopLevel but with the punch animation.
		/// </summary>
		public void StopLevelWithAnimation ()
		{
				if (objectName == "EnemyType1" && gameObject.activeSelf) {
						StartCoroutine (DestroyEnemy1 (false));
				} 
				if (objectName == "EnemyType2" && gameObject.activeSelf) {
						StartCoroutine (DestroyEnemy2 (false));
				} 
				if (objectName == "EnemyType3" && gameObject.activeSelf) {
						StartCoroutine (DestroyEnemy3 (false));
				} 
		}

		/// <summary>
		/// Chooses per state: an enemy that is entering, falling off or already mid-punch is
		/// removed without animation, and a hopping one with it.
		/// </summary>
		public void StopLevelWitOrWithouthAnimation ()
		{
				if (objectName == "EnemyType1" && gameObject.activeSelf) {
						if (enemy1falling) {
								StartCoroutine (DestroyEnemy1 (true));
						} else {
								StartCoroutine (DestroyEnemy1 (false));
						}
				} 
				if (objectName == "EnemyType2" && gameObject.activeSelf) {
						if (enemy2falling) {
								StartCoroutine (DestroyEnemy2 (true));
						} else {
								StartCoroutine (DestroyEnemy2 (false));
						}
				} 
				if (objectName == "EnemyType3" && gameObject.activeSelf) {
						if (enemy3falling) {
								StartCoroutine (DestroyEnemy3 (true));
						} else {
								StartCoroutine (DestroyEnemy3 (false));
						}
				} 
		}

		/// <summary>
		/// Resets rotation on every deactivation, whatever caused it, so the next entry starts from
		/// identity rotation.
		/// </summary>
		void OnDisable ()
		{
				transform.rotation = Quaternion.identity;
		}
}
