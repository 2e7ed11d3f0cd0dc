/*
 * Sets a cube face's material based on its game object name. When a collider tagged Player or
 * Bonus enters the face's trigger, the face steps through a series of materials and reports score
 * changes to the EventController in target. initCube runs each time CubeControllerScript.Rotate is
 * raised while this component is enabled. It copies the difficulty and materials from target and
 * resets the face to its starting material. OnTriggerEnter then compares Current_Mat by reference
 * against the stored materials to choose the next material and which target method to call.
 */
using UnityEngine;

public class CubeScript : MonoBehaviour
{
    public EventController target;

    /// <summary>
    /// Set only by initCubeold, which uses it as the index into target's color arrays.
    /// </summary>
    private int level;
    /// <summary>
    /// Selects the rule set in OnTriggerEnter; only the values 1, 2 and 3 have branches, so any
    /// other value makes triggers change nothing.
    /// </summary>
    private int levelDifficulty;

    private Color top;
    private Color left_side;
    private Color right_side;

    private Color Change_color;
    private Color Change_color2;
    private Color Change_color3;

    public Material top_Mat;
    public Material left_side_Mat;
    public Material right_side_Mat;
    public Material Change_color_Mat;
    public Material Change_color2_Mat;
    /// <summary>
    /// Compared by reference, so it matches a branch only when it is the same Material instance as
    /// one of the fields above.
    /// </summary>
    public Material Current_Mat;

    public Renderer rend;

    private int cubes;
    public string objectName;

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable means only enabled cubes are
        // reinitialized when Rotate is raised.
        CubeControllerScript.Rotate += initCube;
    }

    public void initCube()
    {
        levelDifficulty = target.levelDifficulty;
        rend = GetComponent<Renderer>();
        Change_color_Mat = target.Change_color;
        Change_color2_Mat = target.Change_color2;
        objectName = this.gameObject.name;

        // Only faces named exactly "top", "left_side" or "right_side" get a starting material; any
        // other name leaves Current_Mat as it was.
        if (objectName == "top")
        {
            top_Mat = target.top;
            Current_Mat = top_Mat;
            rend.material = Current_Mat;
        }
        else if (objectName == "left_side")
        {
            left_side_Mat = target.left_side;
            Current_Mat = left_side_Mat;
            rend.material = Current_Mat;
        }
        else if (objectName == "right_side")
        {
            right_side_Mat = target.right_side;
            Current_Mat = right_side_Mat;
            rend.material = Current_Mat;
        }
    }

    public void initCubeold()
    {
        level = target.level;
        levelDifficulty = target.levelDifficulty;

        // level must be a valid index into each of target's color arrays, otherwise these lookups
        // throw.
        Change_color = target.changecolor_color_array[level];
        Change_color2 = target.changecolor2_color_array[level];

        objectName = this.gameObject.name;

        if (objectName == "top")
        {
            top = target.topside_color_array[level];
            GetComponent<Renderer>().material.color = top;
        }
        else if (objectName == "left_side")
        {
            left_side = target.leftside_color_array[level];

            GetComponent<Renderer>().material.color = left_side;
        }
        else if (objectName == "right_side")
        {
            right_side = target.rightside_color_array[level];

            GetComponent<Renderer>().material.color = right_side;
        }
    }

    /// <summary>
    /// Relies on rend and the material fields having been set by initCube before the first trigger.
    /// </summary>
    private void OnTriggerEnter(Collider playerCollision)
    {
        if (playerCollision.tag == "Player")
        {
            // One hit finishes the face: any material other than Change_color_Mat becomes it and
            // scores as final, and hitting an already changed face breaks the combo.
            if (levelDifficulty == 1)
            {
                if (Current_Mat != Change_color_Mat)
                {
                    Current_Mat = Change_color_Mat;
                    rend.material = Current_Mat;

                    AddScore(true);
                }
                else if (Current_Mat == Change_color_Mat)
                {
                    ComboBreaker();
                }
            }
            else if (levelDifficulty == 2)
            {
                // Two hits are needed: starting material to Change_color_Mat scores non-final,
                // then Change_color2_Mat scores final, and a further hit breaks the combo without
                // recoloring.
                if (Current_Mat == top_Mat || Current_Mat == left_side_Mat || Current_Mat == right_side_Mat)
                {
                    Current_Mat = Change_color_Mat;
                    rend.material = Current_Mat;

                    AddScore(false);
                }
                else if (Current_Mat == Change_color_Mat)
                {
                    Current_Mat = Change_color2_Mat;
                    rend.material = Current_Mat;

                    AddScore(true);
                }
                else if (Current_Mat == Change_color2_Mat)
                {
                    ComboBreaker();
                }
            }
            else if (levelDifficulty == 3)
            {
                if (Current_Mat == top_Mat || Current_Mat == left_side_Mat || Current_Mat == right_side_Mat)
                {
                    Current_Mat = Change_color_Mat;
                    rend.material = Current_Mat;

                    AddScore(false);
                }
                else if (Current_Mat == Change_color_Mat)
                {
                    Current_Mat = Change_color2_Mat;
                    rend.material = Current_Mat;

                    AddScore(true);
                }
                else if (Current_Mat == Change_color2_Mat)
                {
                    // A hit on a finished face reverts it to the intermediate material, so the
                    // face must be hit again to finish, while the score drops and the combo
                    // breaks.
                    Current_Mat = Change_color_Mat;
                    rend.material = Current_Mat;

                    DecreaseScore();
                    ComboBreaker();
                }
            }
        }
        else if (playerCollision.tag == "Bonus")
        {
            // A bonus is awarded only when the face reaches its final material for this
            // difficulty; intermediate steps recolor without scoring, and on difficulty 1 an
            // already changed face is left untouched.
            if (levelDifficulty == 1)
            {
                if (Current_Mat != Change_color_Mat)
                {
                    Current_Mat = Change_color_Mat;
                    rend.material = Current_Mat;

                    AddBonusScore();
                }
            }
            else if (levelDifficulty == 2)
            {

                if (Current_Mat == top_Mat || Current_Mat == left_side_Mat || Current_Mat == right_side_Mat)
                {
                    Current_Mat = Change_color_Mat;
                    rend.material = Current_Mat;
                }
                else if (Current_Mat == Change_color_Mat)
                {
                    Current_Mat = Change_color2_Mat;
                    rend.material = Current_Mat;

                    AddBonusScore();
                }
            }
            else if (levelDifficulty == 3)
            {

                if (Current_Mat == top_Mat || Current_Mat == left_side_Mat || Current_Mat == right_side_Mat)
                {
                    Current_Mat = Change_color_Mat;
                    rend.material = Current_Mat;
                }
                else if (Current_Mat == Change_color_Mat)
                {
                    Current_Mat = Change_color2_Mat;
                    rend.material = Current_Mat;

                    AddBonusScore();
                }
                else if (Current_Mat == Change_color2_Mat)
                {
                    Current_Mat = Change_color_Mat;
                    rend.material = Current_Mat;

                    // Unlike the Player path, this revert lowers the score but does not break the
                    // combo.
                    DecreaseScore();
                }
            }
        }
    }

    /// <summary>
    /// finalcolor tells NewUpdateScore whether the face just reached its last material for the
    /// current difficulty.
    /// </summary>
    private void AddScore(bool finalcolor)
    {
        target.NewUpdateScore(finalcolor);
    }

    private void ComboBreaker()
    {
        target.ComboBreak();
    }

    private void AddBonusScore()
    {
        target.UpdateScoreBonus();
    }

    private void DecreaseScore()
    {
        target.DecreaseScore();
    }

    private void OnDisable()
    {
        CubeControllerScript.Rotate -= initCube;
    }
}
