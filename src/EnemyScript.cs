/*
 * Drives an enemy that slides to its start position when enabled, then hops one unit at a time
 * toward the player until the level stops it, after which it is parked away and deactivated.
 * OnEnable starts the entry tween. That tween's completion starts ChasePlayer, which picks a hop
 * from the position differences and re-arms itself with Invoke until cancelled. The hop, entry and
 * death tweens sit in shared Sequence fields, so the pause, stop and destroy calls can check and
 * kill whichever one is playing. The enemyfalling and enemydestroyed flags gate those calls while
 * the entry and death animations run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class EnemyScript : MonoBehaviour
{
    public PlayerScript player;
    public EventController EContrl;

    /// <summary>
    /// Seconds between hops. It is copied from the EventController on every enable, so a change
    /// there applies from the next activation.
    /// </summary>
    private float SeekingEnemyStepFreq;

    public float myPositionX;
    public float myPositionY;
    public float myPositionZ;

    private float myPositionLocalX;
    private float myPositionLocalY;
    private float myPositionLocalZ;

    public float myStartPositionX;
    public float myStartPositionY;
    public float myStartPositionZ;

    private float playerPositionX;
    private float playerPositionY;
    private float playerPositionZ;

    private float Zdelta;
    private float Xdelta;
    private float Ydelta;

    bool DeadisActive;

    Sequence EnemyMUpSeq;
    Sequence SeekingEnemyOnEnable;
    Sequence DestrEnemy1;

    /// <summary>
    /// True while the entry slide or the death spin runs. StopEnemy, the resume routine and
    /// PlatformStopLevelWithOrWhothoutAnimation read it.
    /// </summary>
    public bool enemyfalling;
    /// <summary>
    /// Set when destruction starts and cleared on enable. It stops the entry callback from starting
    /// a chase on an enemy that is already being removed.
    /// </summary>
    public bool enemydestroyed;
    public bool IsPlayingEnable;

    public AudioSource[] sounds;
    public AudioSource steps;
    public AudioSource enterscene;
    public AudioSource whoosh;

    private Renderer[] rs;

    private void Awake()
    {
        // Needs at least three AudioSource components, in the order steps, entry, whoosh; with
        // fewer, the indexing below throws.
        sounds = GetComponents<AudioSource>();
        steps = sounds[0];
        enterscene = sounds[1];
        whoosh = sounds[2];
    }
    
    private void OnEnable()
    {
        rs = GetComponentsInChildren<MeshRenderer>();
        foreach (Renderer r in rs)
        {
            r.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }

        SeekingEnemyStepFreq = EContrl.SeekingEnemyStepFreq;

        OnEnableType1();
    }

    public void ChasePlayer()
    {
        if (!EventController.gamePaused)
        {
            steps.Play();

        }

        myPositionX = transform.position.x;
        myPositionY = transform.position.y;
        myPositionZ = transform.position.z;

        playerPositionX = player.myPositionX;
        playerPositionY = player.myPositionY;
        playerPositionZ = player.myPositionZ;

        // Positive deltas mean the player lies further along that axis. Example: enemy at (0,0,0)
        // and player at (3,2,1) give Xdelta 3, Ydelta 2, Zdelta 1.
        Xdelta = playerPositionX - myPositionX;
        Ydelta = playerPositionY - myPositionY;
        Zdelta = playerPositionZ - myPositionZ;

        // The sign of Ydelta picks the pair of hops and the X/Z comparison picks one of them. In
        // the example, Ydelta 2 > 0 and Xdelta 3 > Zdelta 1, so the enemy hops Up, ending at +1 on
        // X and +1 on Y.
        if (Ydelta > 0)
        {
            if (Xdelta > Zdelta)
            {
                MovingUpEnemy();
            }
            else
            {
                MovingLeftEnemy();
            }
        }
        else if (Ydelta < 0)
        {
            if (Xdelta < Zdelta)
            {
                MovingDownEnemy();
            }
            else
            {
                MovingRightEnemy();
            }
        }
        else if (Ydelta == 0)
        {
            if (Xdelta < Zdelta)
            {
                MovingLeftEnemy();
            }
            else
            {
                MovingUpEnemy();
            }
        }

        // Re-arms the loop. Hops continue every SeekingEnemyStepFreq seconds until CancelInvoke
        // runs in StopEnemy, PauseEnemy or destruction.
        Invoke("ChasePlayer", SeekingEnemyStepFreq);
    }

    public void StopEnemy()
    {
        // While the entry or death animation runs, the scheduled chase is left alone.
        if (!enemyfalling)
        {
            CancelInvoke("ChasePlayer");
        }
    }
    
    public void StopLevel()
    {
        // Passing true skips the death spin; the enemy is parked and deactivated directly.
        StartCoroutine(DestroySeekingEnemy1(true));
    }
    public void PlatformStopLevel(bool stoplevelbool)
    {
        StartCoroutine(DestroySeekingEnemy1(stoplevelbool));
    }

    public void PlatformStopLevelWithOrWhothoutAnimation()
    {
        // If the enemy is still entering or already spinning, it is removed without a new death
        // animation; otherwise the spin plays first.
        if (enemyfalling)
        {
            StartCoroutine(DestroySeekingEnemy1(true));
        }
        else
        {
            StartCoroutine(DestroySeekingEnemy1(false));
        }
    }

    /// <summary>
    /// Records which tweens are running, disables shadows, collider and chasing, and kills those
    /// tweens. It optionally waits out the death spin, then parks the enemy and deactivates it.
    /// </summary>
    private IEnumerator DestroySeekingEnemy1(bool enemy1endlevel)
    {
        bool IsPlaying = false;
        if (EnemyMUpSeq != null)
        {
            IsPlaying = EnemyMUpSeq.IsPlaying();
        }

        if (!IsPlaying)
        {
            // Only checked when no hop is playing, so an entry slide that is still running is
            // killed here.
            IsPlayingEnable = SeekingEnemyOnEnable != null && SeekingEnemyOnEnable.IsPlaying();
        }
        
        // Must be set before the kill below, so OnEnableCallback cannot start a chase even if it
        // fires.
        enemydestroyed = true;

        foreach (Renderer r in rs)
        {
            r.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        gameObject.GetComponent<CapsuleCollider>().enabled = false;

        CancelInvoke("ChasePlayer");

        if (IsPlaying)
        {
            EnemyMUpSeq.Kill();
        }
        if (IsPlayingEnable)
        {
            SeekingEnemyOnEnable.Kill();
        }

        if (!enemy1endlevel)
        {
            // The coroutine assigns DestrEnemy1 before its first yield, so the field is already
            // set when IsActive is read on the next line.
            SetupDestroyEnemy1();

            DeadisActive = DestrEnemy1.IsActive();

            if (DeadisActive)
            {
                yield return DestrEnemy1.WaitForCompletion();
            }
        }

        // Moves the enemy to a fixed spot before re-enabling its collider, so the collider does
        // not come back at its old position.
        transform.position = new Vector3(15, 18.5f, 3);

        gameObject.GetComponent<CapsuleCollider>().enabled = true;

        // Lets one physics step pass with the collider restored before the object is deactivated.
        yield return new WaitForFixedUpdate();

        gameObject.SetActive(false);
    }

    public void PauseEnemy()
    {
        CancelInvoke("ChasePlayer");
    }

    public void StartEnemyAfterPause()
    {
        StartCoroutine(StartEnemyAfterPauseRoutine());
    }

    public IEnumerator StartEnemyAfterPauseRoutine()
    {
        if (!enemyfalling)
        {
            // Waits for the current hop to finish, so the resumed chase never starts a hop over
            // one that is still moving.
            yield return EnemyMUpSeq.WaitForCompletion();
            ChasePlayer();
        }
    }

    private void CheckPosition()
    {
        myPositionX = transform.position.x;
        myPositionY = transform.position.y;
        myPositionZ = transform.position.z;

        myPositionLocalX = transform.localPosition.x;
        myPositionLocalY = transform.localPosition.y;
        myPositionLocalZ = transform.localPosition.z;
    }

    /// <summary>
    /// Each hop builds a new 0.41 s sequence. The first move lasts 0.25 s, a second move starts at
    /// 0.16 s and sets the landing point, and a Y-axis-only turn runs from 0.01 s. SetEase is
    /// chained on the sequence that Insert returns.
    /// </summary>
    private void SetupMoveUpSequence()
    {
        EnemyMUpSeq = DOTween.Sequence();

        EnemyMUpSeq.Append(transform.DOMove(new Vector3(myPositionX, myPositionY + 1.5f, myPositionZ), 0.25f, false));
        EnemyMUpSeq.Insert(0.16f, transform.DOMove(new Vector3(myPositionX + 1, myPositionY + 1, myPositionZ), 0.25f, false)).SetEase(Ease.OutQuad);
        EnemyMUpSeq.Insert(0.01f, transform.DOLookAt(new Vector3(myPositionX - 1, myPositionY, myPositionZ), 0.2f, AxisConstraint.Y, Vector3.up));
    }
    private void SetupMoveDownSequence()
    {
        EnemyMUpSeq = DOTween.Sequence();

        EnemyMUpSeq.Append(transform.DOMove(new Vector3(myPositionX - 1, myPositionY + 1, myPositionZ), 0.25f, false));
        EnemyMUpSeq.Insert(0.16f, transform.DOMove(new Vector3(myPositionX - 1, myPositionY - 1, myPositionZ), 0.25f, false)).SetEase(Ease.OutQuad);
        EnemyMUpSeq.Insert(0.01f, transform.DOLookAt(new Vector3(myPositionX + 1, myPositionY, myPositionZ), 0.2f, AxisConstraint.Y, Vector3.up));
    }

    private void SetupMoveRightSequence()
    {
        EnemyMUpSeq = DOTween.Sequence();

        EnemyMUpSeq.Append(transform.DOMove(new Vector3(myPositionX, myPositionY + 1, myPositionZ - 1), 0.25f, false));
        EnemyMUpSeq.Insert(0.16f, transform.DOMove(new Vector3(myPositionX, myPositionY - 1, myPositionZ - 1), 0.25f, false)).SetEase(Ease.OutQuad);
        EnemyMUpSeq.Insert(0.01f, transform.DOLookAt(new Vector3(myPositionX, myPositionY, myPositionZ + 1), 0.2f, AxisConstraint.Y, Vector3.up));
    }

    private void SetupMoveLeftSequence()
    {
        EnemyMUpSeq = DOTween.Sequence();

        EnemyMUpSeq.Append(transform.DOMove(new Vector3(myPositionX, myPositionY + 1.5f, myPositionZ), 0.25f, false));
        EnemyMUpSeq.Insert(0.16f, transform.DOMove(new Vector3(myPositionX, myPositionY + 1, myPositionZ + 1), 0.25f, false)).SetEase(Ease.OutQuad);
        EnemyMUpSeq.Insert(0.01f, transform.DOLookAt(new Vector3(myPositionX, myPositionY, myPositionZ - 1), 0.2f, AxisConstraint.Y, Vector3.up));
    }

    private void SetupOnEnableType1Sequence()
    {
        SeekingEnemyOnEnable = DOTween.Sequence();

        // Entry slide in local space to the configured start point, lasting 2.75 s; this is the
        // period during which enemyfalling stays true.
        SeekingEnemyOnEnable.Append(transform.DOLocalMove(new Vector3(myStartPositionX, myStartPositionY, myStartPositionZ), 2.75f, false));
    }
    private void SetupOnDisableType1Sequence()
    {
        // Rises 3 local units in 0.55 s; from 0.075 s a world-space move targets a point 12
        // further on X, using the cached local coordinates.
        SeekingEnemyOnEnable = DOTween.Sequence();

        SeekingEnemyOnEnable.Append(transform.DOLocalMove(new Vector3(myPositionLocalX, myPositionLocalY + 3, myPositionLocalZ), 0.55f, false));
        SeekingEnemyOnEnable.Insert(0.075f, transform.DOMove(new Vector3(myPositionLocalX + 12, myPositionLocalY + 3, myPositionLocalZ), 1.75f, false));
    }

    private void SetupDestroyEnemy1()
    {
        StartCoroutine(destrenemycorrutine());
    }

    private IEnumerator destrenemycorrutine()
    {
        enemyfalling = true;

        DestrEnemy1 = DOTween.Sequence();

        // Punch rotation of (90,180,90) for 1 s with vibrato 5 and elasticity 1. It returns to the
        // starting rotation when done.
        DestrEnemy1.Append(transform.DOPunchRotation(new Vector3(90, 180, 90), 1, 5, 1));

        DestrEnemy1.PlayForward();

        yield return DestrEnemy1.WaitForCompletion();

        enemyfalling = false;
    }

    private void OnEnableType1()
    {
        enemyfalling = true;

        enemydestroyed = false;

        SetupOnEnableType1Sequence();
        SeekingEnemyOnEnable.PlayForward();

        whoosh.Play();
        
        // Attached right after PlayForward; the 2.75 s tween cannot finish before the callback is
        // registered.
        SeekingEnemyOnEnable.OnComplete(OnEnableCallback);
    }

    private void OnEnableCallback()
    {
        enterscene.Play();

        // The bonus stop-time flag keeps a freshly entered enemy still instead of chasing.
        if (!enemydestroyed && !EContrl.bonusstoptimeenabled)
        {
            ChasePlayer();
        }

        // Cleared after the chase starts, so StopEnemy and the resume routine treat the enemy as
        // active from here on.
        enemyfalling = false;
    }

    private void MovingUpEnemy()
    {
        SetupMoveUpSequence();
        EnemyMUpSeq.PlayForward();
    }
    private void MovingDownEnemy()
    {
        SetupMoveDownSequence();
        EnemyMUpSeq.PlayForward();
    }
    private void MovingRightEnemy()
    {
        SetupMoveRightSequence();
        EnemyMUpSeq.PlayForward();
    }
    private void MovingLeftEnemy()
    {
        SetupMoveLeftSequence();
        EnemyMUpSeq.PlayForward();
    }

    private void OnDisable()
    {
        // Clears any rotation left by hop turns or the death spin, so the next activation starts
        // facing the default direction.
        transform.rotation = Quaternion.identity;
    }
}
