/*
 * Drives one of two button platforms, picking its behaviour from its GameObject name
 * ("Left_button_platform" or "Right_button_platform"); if the name matches neither, enabling,
 * pressing and stopping only change the material, position or active state. On enable it takes its
 * material from the EventController, derives a series of shrinking delays, finds three edge blocks
 * and tweens up, retagging those blocks once the rise ends. A Player entering the trigger starts
 * two coroutines in parallel: a staggered wave of CheckPosition calls across 29 cube scripts, and
 * a lift tween. In double-sided mode the lift ends by restoring the block tags, sinking, enabling
 * AnotherPlatform and deactivating this object. ButtonUpSeq is shared: every Setup method replaces
 * it, and the coroutines read it after their setup call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class ButtonPlatformScript : MonoBehaviour
{
    public EventController target;
    /// <summary>
    /// Copied from target.RightButtonPlatformsDisabled on each enable, so a change on the
    /// controller only takes effect the next time this object is enabled.
    /// </summary>
    private bool DoubleSidedPiromid;

    /// <summary>
    /// ExampleCubeScript and cube1–cube28 are all called by the wave coroutines, so each must be
    /// assigned; a null one throws and ends that wave at that point. The cubes form rows of 1, 2,
    /// 3, 4, 5, 6 and 7 (cube1; cube2–3; cube4–6; cube7–10; cube11–15; cube16–21; cube22–28).
    /// </summary>
    public CubeRotateScript ExampleCubeScript;
    public CubeRotateScript cube1;
    public CubeRotateScript cube2;
    public CubeRotateScript cube3;
    public CubeRotateScript cube4;
    public CubeRotateScript cube5;
    public CubeRotateScript cube6;
    public CubeRotateScript cube7;
    public CubeRotateScript cube8;
    public CubeRotateScript cube9;
    public CubeRotateScript cube10;
    public CubeRotateScript cube11;
    public CubeRotateScript cube12;
    public CubeRotateScript cube13;
    public CubeRotateScript cube14;
    public CubeRotateScript cube15;
    public CubeRotateScript cube16;
    public CubeRotateScript cube17;
    public CubeRotateScript cube18;
    public CubeRotateScript cube19;
    public CubeRotateScript cube20;
    public CubeRotateScript cube21;
    public CubeRotateScript cube22;
    public CubeRotateScript cube23;
    public CubeRotateScript cube24;
    public CubeRotateScript cube25;
    public CubeRotateScript cube26;
    public CubeRotateScript cube27;
    public CubeRotateScript cube28;

    /// <summary>
    /// Base wave delay in seconds; OnEnable derives the next five delays as 0.8, 0.6, 0.5, 0.4 and
    /// 0.3 times it. With 1.0 the waits are 1, 0.8, 0.6, 0.5, 0.4 and 0.3, so a wave spans 3.6 s.
    /// </summary>
    public float SpeedAmongSteps;
    private float SpeedAmongSteps2;
    private float SpeedAmongSteps3;
    private float SpeedAmongSteps4;
    private float SpeedAmongSteps5;
    private float SpeedAmongSteps6;
    /// <summary>
    /// Enabled after a double-sided press, just before this object deactivates itself; its own
    /// OnEnable then runs its rise.
    /// </summary>
    public GameObject AnotherPlatform;
    int cubes;

    public string objectName;

    /// <summary>
    /// Built anew by every Setup method. Coroutines that read this field after another coroutine
    /// has started therefore wait on whichever sequence was built last.
    /// </summary>
    Sequence ButtonUpSeq;

    public GameObject ExampleCube;
    /// <summary>
    /// Only the set matching this object's name is looked up, so the other set stays null;
    /// TurnOffBlocks branches on the name for that reason.
    /// </summary>
    GameObject Leftblock;
    GameObject Leftblock1;
    GameObject Leftblock2;
    GameObject Rightblock;
    GameObject Rightblock1;
    GameObject Rightblock2;
    public Renderer rend;

    public Material Change_color_Mat;
    public Material Current_Mat;

    //Start position of Left Button
    private float LeftMyStartPositionX = 15;
    /// <summary>
    /// Used only by StopLevel, which snaps here without a tween. Y is -12, below both the rest
    /// height of 3.5 and the sunk height of -11.45.
    /// </summary>
    private float LeftMyStartPositionY = -12;
    private float LeftMyStartPositionZ = 7.75f;

    //Start position of Right Button
    private float RightMyStartPositionX = 19.75f;
    private float RightMyStartPositionY = -12;
    private float RightMyStartPositionZ = 3;

    //Rotation directions
    private string left = "left";
    /// <summary>
    /// Passed unchanged to CheckPosition. The left platform sends "right" and the right platform
    /// sends "left".
    /// </summary>
    private string right = "right";

    void OnEnable()
    {
        // The material comes from the controller, so target must be assigned before enabling.
        rend = GetComponent<Renderer>();
        objectName = this.gameObject.name;
        Change_color_Mat = target.Change_color;
        Current_Mat = Change_color_Mat;
        rend.material = Current_Mat;

        DoubleSidedPiromid = target.RightButtonPlatformsDisabled;
        // Recomputed on every enable from the current SpeedAmongSteps, so editing it at runtime
        // only affects later enables.
        SpeedAmongSteps2 = SpeedAmongSteps * 0.8f;
        SpeedAmongSteps3 = SpeedAmongSteps * 0.6f;
        SpeedAmongSteps4 = SpeedAmongSteps * 0.5f;
        SpeedAmongSteps5 = SpeedAmongSteps * 0.4f;
        SpeedAmongSteps6 = SpeedAmongSteps * 0.3f;

        if (objectName == "Left_button_platform")
        {
            // Absolute scene paths; if one is not found the field is null, and the tag assignment
            // after the rise throws.
            Leftblock = GameObject.Find("/Grid/7Left_Edge_center_cube/top");
            Leftblock1 = GameObject.Find("/Grid/7Left_Edge_center_cube/right_side");
            Leftblock2 = GameObject.Find("/Grid/7Left_Edge_center_cube/left_side");
            // The rise starts from wherever the object currently is, for example the -12 left by
            // StopLevel.
            StartCoroutine(MovingUpOnEnableLeft());
        }
        if (objectName == "Right_button_platform")
        {
            Rightblock = GameObject.Find("/Grid/10Right_Edge_center_cube/top");
            Rightblock1 = GameObject.Find("/Grid/10Right_Edge_center_cube/right_side");
            Rightblock2 = GameObject.Find("/Grid/10Right_Edge_center_cube/left_side");
            StartCoroutine(MovingUpOnEnableRight());
        }
    }

    void OnTriggerEnter(Collider playerCollision)
    {
        // Each Player entry starts a new wave and a new lift, with no check for a press that is
        // still running.
        if (playerCollision.tag == "Player" && objectName == "Left_button_platform" )
        {
            // The wave and the lift run in parallel rather than one after the other.
            StartCoroutine(RotateRight(right));
            StartCoroutine(MovingLeftSide());

        }
        else if (playerCollision.tag == "Player" && objectName == "Right_button_platform")
        {
            StartCoroutine(RotateLeft(left));
            StartCoroutine(MovingRightSide());
        }

    }

    /// <summary>
    /// Three moves (2 s, then 2 s, then 0.3 s) with a 1 s pause, about 5.3 s in total, ending at
    /// the same rest point the enable rise reaches. SetEase here eases the sequence as a whole.
    /// </summary>
    void SetupLiftUpLeftSequence()
    {
        ButtonUpSeq = DOTween.Sequence();
        ButtonUpSeq
            .Append(transform.DOMove(new Vector3(15, 3, 10), 2))
            .AppendInterval(1f)
            .Append(transform.DOMove(new Vector3(15, 3.7f, 6), 2))
            .Append(transform.DOMove(new Vector3(15, 3.5f, 7.75f), 0.3f))
            .SetEase(Ease.OutQuad);
    }

    /// <summary>
    /// Mirror of the left lift along X, with a 0.5 s final move, about 5.5 s in total.
    /// </summary>
    void SetupLiftUpRightSequence()
    {
        ButtonUpSeq = DOTween.Sequence();
        ButtonUpSeq
            .Append(transform.DOMove(new Vector3(22, 3.5f, 3), 2))
            .AppendInterval(1f)
            .Append(transform.DOMove(new Vector3(18, 3.7f, 3), 2))
            .Append(transform.DOMove(new Vector3(19.75f, 3.5f, 3), 0.5f))
            .SetEase(Ease.OutQuad);
    }
    void SetupLiftUponEnableLeftSequence()
    {
        ButtonUpSeq = DOTween.Sequence();
        ButtonUpSeq
            .Append(transform.DOMove(new Vector3(15, 3.5f, 7.75f), 2))
            .SetEase(Ease.OutQuad);
    }

    void SetupLiftUponEnableRightSequence()
    {
        ButtonUpSeq = DOTween.Sequence();
        ButtonUpSeq
            .Append(transform.DOMove(new Vector3(19.75f, 3.5f, 3), 2))
            .SetEase(Ease.OutQuad);
    }

    /// <summary>
    /// Takes the platform down to Y -11.45 over 2 s at its current X and Z.
    /// </summary>
    void SetupLiftUpOnDisableLeftSequence()
    {
        ButtonUpSeq = DOTween.Sequence();
        ButtonUpSeq
            .Append(transform.DOMove(new Vector3(15, -11.45f, 7.75f), 2))
            .SetEase(Ease.OutQuad);
    }

    void SetupLiftUpOnDisableRightSequence()
    {
        ButtonUpSeq = DOTween.Sequence();
        ButtonUpSeq
            .Append(transform.DOMove(new Vector3(19.75f, -11.45f, 3), 2))
            .SetEase(Ease.OutQuad);
    }
    IEnumerator MovingUpOnDisableLeft()
    {
        SetupLiftUpOnDisableLeftSequence();
        ButtonUpSeq.PlayForward();
        // The caller waits on this sink through the shared field, not through this coroutine.
        yield return ButtonUpSeq.WaitForCompletion();
    }
    IEnumerator MovingUpOnDisableRight()
    {
        SetupLiftUpOnDisableRightSequence();
        ButtonUpSeq.PlayForward();
        yield return ButtonUpSeq.WaitForCompletion();
    }

    IEnumerator MovingLeftSide()
    {
        SetupLiftUpLeftSequence();
        ButtonUpSeq.PlayForward();
        // In double-sided mode the edge tags are restored as soon as the press starts, before the
        // lift ends.
        if (DoubleSidedPiromid == true)
        {
            TurnOffBlocks();
        }
        yield return ButtonUpSeq.WaitForCompletion();
        if (DoubleSidedPiromid == true)
        {
            // StartCoroutine runs MovingUpOnDisableLeft at once up to its first yield, so
            // ButtonUpSeq already holds the sink sequence when the next wait reads it. Moving this
            // call after that wait would make it wait on the finished lift.
            StartCoroutine(MovingUpOnDisableLeft());
            AnotherPlatform.SetActive(true);
            yield return ButtonUpSeq.WaitForCompletion();
            // Deactivation stops every coroutine on this object, including a wave that is still
            // running. With the 5.3 s lift plus the 2 s sink, a wave of 3.6 × SpeedAmongSteps must
            // stay under about 7.3 s to finish.
            this.gameObject.SetActive(false);
        }
    }
    IEnumerator MovingRightSide()
    {
        SetupLiftUpRightSequence();
        ButtonUpSeq.PlayForward();
        if (DoubleSidedPiromid == true)
        {
            TurnOffBlocks();
        }
        yield return ButtonUpSeq.WaitForCompletion();
        if (DoubleSidedPiromid == true)
        {
            TurnOffBlocks();
            StartCoroutine(MovingUpOnDisableRight());
            AnotherPlatform.SetActive(true);
            yield return ButtonUpSeq.WaitForCompletion();
            this.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The tag change waits for the rise, so the blocks keep their old tags while the platform is
    /// moving.
    /// </summary>
    IEnumerator MovingUpOnEnableLeft()
    {
        SetupLiftUponEnableLeftSequence();
        ButtonUpSeq.PlayForward();
        yield return ButtonUpSeq.WaitForCompletion();
        Leftblock.tag = "left_edge_to_platform";
        Leftblock1.tag = "left_edge_to_platform";
        Leftblock2.tag = "left_edge_to_platform";
    }
    IEnumerator MovingUpOnEnableRight()
    {
        SetupLiftUponEnableRightSequence();
        ButtonUpSeq.PlayForward();
        yield return ButtonUpSeq.WaitForCompletion();
        Rightblock.tag = "right_edge_to_platform";
        Rightblock1.tag = "right_edge_to_platform";
        Rightblock2.tag = "right_edge_to_platform";
    }
    /// <summary>
    /// Wave that goes row by row: the example cube with cube1, then each later row at once, with
    /// the delays shrinking as the rows grow.
    /// </summary>
    IEnumerator Rotation(string direction)
    {
        ExampleCubeScript.CheckPosition(direction);
        cube1.CheckPosition(direction);
        yield return new WaitForSeconds(SpeedAmongSteps);
        cube2.CheckPosition(direction);
        cube3.CheckPosition(direction);
        yield return new WaitForSeconds(SpeedAmongSteps2);
        cube4.CheckPosition(direction);
        cube5.CheckPosition(direction);
        cube6.CheckPosition(direction);
        yield return new WaitForSeconds(SpeedAmongSteps3);
        cube7.CheckPosition(direction);
        cube8.CheckPosition(direction);
        cube9.CheckPosition(direction);
        cube10.CheckPosition(direction);
        yield return new WaitForSeconds(SpeedAmongSteps4);
        cube11.CheckPosition(direction);
        cube12.CheckPosition(direction);
        cube13.CheckPosition(direction);
        cube14.CheckPosition(direction);
        cube15.CheckPosition(direction);
        yield return new WaitForSeconds(SpeedAmongSteps5);
        cube16.CheckPosition(direction);
        cube17.CheckPosition(direction);
        cube18.CheckPosition(direction);
        cube19.CheckPosition(direction);
        cube20.CheckPosition(direction);
        cube21.CheckPosition(direction);
        yield return new WaitForSeconds(SpeedAmongSteps6);
        cube22.CheckPosition(direction);
        cube23.CheckPosition(direction);
        cube24.CheckPosition(direction);
        cube25.CheckPosition(direction);
        cube26.CheckPosition(direction);
        cube27.CheckPosition(direction);
        cube28.CheckPosition(direction);
    }

    /// <summary>
    /// Wave that goes along diagonals. It starts with the last cube of every row (1, 3, 6, 10, 15,
    /// 21, 28), then each next-to-last cube, and so on until it ends with cube22. That makes seven
    /// groups with the six derived delays between them.
    /// </summary>
    IEnumerator RotateRight(string direction)
    {
        ExampleCubeScript.CheckPosition(direction);
        cube1.CheckPosition(direction);
        cube3.CheckPosition(direction);
        cube6.CheckPosition(direction);
        cube10.CheckPosition(direction);
        cube15.CheckPosition(direction);
        cube21.CheckPosition(direction);
        cube28.CheckPosition(direction);
        yield return new WaitForSeconds(SpeedAmongSteps);
        cube2.CheckPosition(direction);
        cube5.CheckPosition(direction);
        cube9.CheckPosition(direction);
        cube14.CheckPosition(direction);
        cube20.CheckPosition(direction);
        cube27.CheckPosition(direction);
        yield return new WaitForSeconds(SpeedAmongSteps2);
        cube4.CheckPosition(direction);
        cube8.CheckPosition(direction);
        cube13.CheckPosition(direction);
        cube19.CheckPosition(direction);
        cube26.CheckPosition(direction);
        yield return new WaitForSeconds(SpeedAmongSteps3);
        cube7.CheckPosition(direction);
        cube12.CheckPosition(direction);
        cube18.CheckPosition(direction);
        cube25.CheckPosition(direction);
        yield return new WaitForSeconds(SpeedAmongSteps4);
        cube11.CheckPosition(direction);
        cube17.CheckPosition(direction);
        cube24.CheckPosition(direction);
        yield return new WaitForSeconds(SpeedAmongSteps5);
        cube16.CheckPosition(direction);
        cube23.CheckPosition(direction);
        yield return new WaitForSeconds(SpeedAmongSteps6);
        cube22.CheckPosition(direction);
    }


    /// <summary>
    /// Mirror of RotateRight: it starts with the first cube of every row (1, 2, 4, 7, 11, 16, 22)
    /// and ends with cube28, the last cube of the bottom row.
    /// </summary>
    IEnumerator RotateLeft(string direction)
    {
        ExampleCubeScript.CheckPosition(direction);
        cube1.CheckPosition(direction);
        cube2.CheckPosition(direction);
        cube4.CheckPosition(direction);
        cube7.CheckPosition(direction);
        cube11.CheckPosition(direction);
        cube16.CheckPosition(direction);
        cube22.CheckPosition(direction);
        yield return new WaitForSeconds(SpeedAmongSteps);
        cube3.CheckPosition(direction);
        cube5.CheckPosition(direction);
        cube8.CheckPosition(direction);
        cube12.CheckPosition(direction);
        cube17.CheckPosition(direction);
        cube23.CheckPosition(direction);
        yield return new WaitForSeconds(SpeedAmongSteps2);
        cube6.CheckPosition(direction);
        cube9.CheckPosition(direction);
        cube13.CheckPosition(direction);
        cube18.CheckPosition(direction);
        cube24.CheckPosition(direction);
        yield return new WaitForSeconds(SpeedAmongSteps3);
        cube10.CheckPosition(direction);
        cube14.CheckPosition(direction);
        cube19.CheckPosition(direction);
        cube25.CheckPosition(direction);
        yield return new WaitForSeconds(SpeedAmongSteps4);
        cube15.CheckPosition(direction);
        cube20.CheckPosition(direction);
        cube26.CheckPosition(direction);
        yield return new WaitForSeconds(SpeedAmongSteps5);
        cube21.CheckPosition(direction);
        cube27.CheckPosition(direction);
        yield return new WaitForSeconds(SpeedAmongSteps6);
        cube28.CheckPosition(direction);
    }
    /// <summary>
    /// Resets without a tween. It relies on the blocks found during the last OnEnable, since
    /// TurnOffBlocks writes to their tags.
    /// </summary>
    public void StopLevel()
    {
        if(objectName == "Left_button_platform")
        {
            this.transform.position = new Vector3(LeftMyStartPositionX, LeftMyStartPositionY, LeftMyStartPositionZ);
        }
        else if (objectName == "Right_button_platform")
        {
            this.transform.position = new Vector3(RightMyStartPositionX, RightMyStartPositionY, RightMyStartPositionZ);
        }
        TurnOffBlocks();
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Restores the plain edge tags on the three blocks found for this side. It is called at the
    /// start of a double-sided press and by StopLevel.
    /// </summary>
    private void TurnOffBlocks()
    {
        if (objectName == "Right_button_platform")
        {
            Rightblock.tag = "Right_edge";
            Rightblock1.tag = "Right_edge";
            Rightblock2.tag = "Right_edge";
        }
        else if (objectName == "Left_button_platform")
        {
            Leftblock.tag = "Left_edge";
            Leftblock1.tag = "Left_edge";
            Leftblock2.tag = "Left_edge";
        }
    }
}
