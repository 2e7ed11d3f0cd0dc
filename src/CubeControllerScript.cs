/*
 * Plays a staggered wave over 28 cube scripts, sending them to their level-end pose or back to
 * their default pose. The cubes are grouped as follows: the first group is cubes 1, 3, 6, 10, 15,
 * 21 and 28, and each later group is the previous one with every number lowered by one and the
 * first member dropped, ending with cube 22 alone. Between groups the coroutine waits, and each
 * wait is shorter than the one before; OnEnable derives these waits from SpeedAmongSteps.
 * RotationEvent separately raises the static Rotate event, to which CubeExampleScript instances
 * subscribe.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CubeControllerScript : MonoBehaviour
{
    private bool DoubleSidedPiromid;
    public EventController target;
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
    /// Wait after the first group. The later waits are fixed fractions of it, computed in OnEnable,
    /// so changing this field later affects only the first wait until the object is enabled again.
    /// </summary>
    public float SpeedAmongSteps;
    private float SpeedAmongSteps2;
    private float SpeedAmongSteps3;
    private float SpeedAmongSteps4;
    private float SpeedAmongSteps5;
    private float SpeedAmongSteps6;
    public GameObject ExampleCube;

    public delegate void RotateAction();
    /// <summary>
    /// The event is static, so it is shared by every instance and subscribers live across scenes
    /// until they remove themselves.
    /// </summary>
    public static event RotateAction Rotate;
    private void OnEnable()
    {
        // With SpeedAmongSteps = 1, the six waits are 1, 0.8, 0.6, 0.5, 0.4 and 0.3 seconds, so
        // the last group starts 3.6 seconds after the first.
        SpeedAmongSteps2 = SpeedAmongSteps * 0.8f;
        SpeedAmongSteps3 = SpeedAmongSteps * 0.6f;
        SpeedAmongSteps4 = SpeedAmongSteps * 0.5f;
        SpeedAmongSteps5 = SpeedAmongSteps * 0.4f;
        SpeedAmongSteps6 = SpeedAmongSteps * 0.3f;
    }

    public void RotateLevelEndFunction()
    {
        // Each call starts its own coroutine, so a second call while one is still running makes
        // two waves overlap.
        StartCoroutine(RotateLevelEnd());
    }
    public void RotateToDefaultFunction()
    {
        StartCoroutine(RotateToDefault());
    }
    public void RotateExampleCubeToDefaultFunction()
    {
        ExampleCubeScript.DefaultPosition();
    }

    public void RotationEvent()
    {
        // With no subscribers the event is null, and invoking it would throw a
        // NullReferenceException.
        if (Rotate != null)
        {
            Rotate();
        }
    }
    IEnumerator RotateLevelEnd()
    {
      
        ExampleCubeScript.RotateEndLevel();
        cube1.RotateEndLevel();
        cube3.RotateEndLevel();
        cube6.RotateEndLevel();
        cube10.RotateEndLevel();
        cube15.RotateEndLevel();
        cube21.RotateEndLevel();
        cube28.RotateEndLevel();


        yield return new WaitForSeconds(SpeedAmongSteps);
        cube2.RotateEndLevel();
        cube5.RotateEndLevel();
        cube9.RotateEndLevel();
        cube14.RotateEndLevel();
        cube20.RotateEndLevel();
        cube27.RotateEndLevel();

        yield return new WaitForSeconds(SpeedAmongSteps2);
        cube4.RotateEndLevel();
        cube8.RotateEndLevel();
        cube13.RotateEndLevel();
        cube19.RotateEndLevel();
        cube26.RotateEndLevel();


        yield return new WaitForSeconds(SpeedAmongSteps3);
        cube7.RotateEndLevel();
        cube12.RotateEndLevel();
        cube18.RotateEndLevel();
        cube25.RotateEndLevel();


        yield return new WaitForSeconds(SpeedAmongSteps4);
        cube11.RotateEndLevel();
        cube17.RotateEndLevel();
        cube24.RotateEndLevel();


        yield return new WaitForSeconds(SpeedAmongSteps5);
        cube16.RotateEndLevel();
        cube23.RotateEndLevel();


        yield return new WaitForSeconds(SpeedAmongSteps6);
        cube22.RotateEndLevel();
        ExampleCubeScript.RotateEndLevel();

    }
    /// <summary>
    /// This runs the same grouping and waits as RotateLevelEnd, but it leaves the example cube
    /// alone; RotateExampleCubeToDefaultFunction resets that one.
    /// </summary>
    IEnumerator RotateToDefault()
    {
      
        cube1.DefaultPosition();
        cube3.DefaultPosition();
        cube6.DefaultPosition();
        cube10.DefaultPosition();
        cube15.DefaultPosition();
        cube21.DefaultPosition();
        cube28.DefaultPosition();


        yield return new WaitForSeconds(SpeedAmongSteps);
        cube2.DefaultPosition();
        cube5.DefaultPosition();
        cube9.DefaultPosition();
        cube14.DefaultPosition();
        cube20.DefaultPosition();
        cube27.DefaultPosition();

        yield return new WaitForSeconds(SpeedAmongSteps2);
        cube4.DefaultPosition();
        cube8.DefaultPosition();
        cube13.DefaultPosition();
        cube19.DefaultPosition();
        cube26.DefaultPosition();


        yield return new WaitForSeconds(SpeedAmongSteps3);
        cube7.DefaultPosition();
        cube12.DefaultPosition();
        cube18.DefaultPosition();
        cube25.DefaultPosition();


        yield return new WaitForSeconds(SpeedAmongSteps4);
        cube11.DefaultPosition();
        cube17.DefaultPosition();
        cube24.DefaultPosition();


        yield return new WaitForSeconds(SpeedAmongSteps5);
        cube16.DefaultPosition();
        cube23.DefaultPosition();


        yield return new WaitForSeconds(SpeedAmongSteps6);
        cube22.DefaultPosition();


    }
}
