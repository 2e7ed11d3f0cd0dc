/*
 * Picks a material for one face of a cube from the face object's name and the level settings read
 * from target, and assigns it to the Renderer. It runs on enable and again each time
 * CubeControllerScript raises Rotate. It subscribes on enable and unsubscribes on disable, so
 * disabled faces are not called by the static event.
 */
using UnityEngine;

public class CubeExampleScript : MonoBehaviour
{
    public EventController target;
    private int levelDifficulty;
    public Color top;
    public Color left_side;
    public Color right_side;
    public Color Change_color;
    public Color Change_color2;
    public Material top_Mat;
    public Material left_side_Mat;
    public Material right_side_Mat;
    public Material Change_color_Mat;
    public Material Change_color2_Mat;
    public Material Current_Mat;
    public Renderer rend;
    private int cubes;
    public string objectName;

    private void OnEnable()
    {
        initCube();
        // Subscribing after the first initCube call means the face already has its material before
        // any later Rotate.
        CubeControllerScript.Rotate += initCube;
    }
    public void initCube()
    {
        int LevelWorld = target.world;
        bool DoubleSidedPiromid = target.DoubleSidedPiromid;
        int LevelPiromid = target.level;
        levelDifficulty = target.levelDifficulty;
        rend = GetComponent<Renderer>();
        Change_color_Mat = target.Change_color;
        Change_color2_Mat = target.Change_color2;
        objectName = gameObject.name;
        // A face with any other name gets no material change.
        if (objectName == "top")
        {
            // For a difficulty outside 1 to 3, the top keeps whatever material it already has.
            if (levelDifficulty == 1)
            {
                top_Mat = target.Change_color;
                Current_Mat = top_Mat;
                rend.material = Current_Mat;
            }
            else if (levelDifficulty == 2 || levelDifficulty == 3)
            {
                top_Mat = target.Change_color2;
                Current_Mat = top_Mat;
                rend.material = Current_Mat;
            }
        }
        else if (objectName == "left_side")
        {
            if (LevelWorld == 4)
            {
                left_side_Mat = target.Change_color;
                Current_Mat = left_side_Mat;
                rend.material = Current_Mat;
            }
            else
            {
                left_side_Mat = target.left_side;
                Current_Mat = left_side_Mat;
                rend.material = Current_Mat;
            }
        }
        else if (objectName == "right_side")
        {
            // A single-sided pyramid uses Change_color only on level 4. A double-sided one always
            // starts from Change_color here, and the check below may then replace it.
            if (DoubleSidedPiromid == false)
            {
                if (LevelPiromid == 4)
                {
                    right_side_Mat = target.Change_color;
                    Current_Mat = right_side_Mat;
                    rend.material = Current_Mat;
                }
                else
                {
                    right_side_Mat = target.right_side;
                    Current_Mat = right_side_Mat;
                    rend.material = Current_Mat;
                }
            }
            else
            {
                right_side_Mat = target.Change_color;
                Current_Mat = right_side_Mat;
                rend.material = Current_Mat;
            }
            // Because && binds tighter than ||, this means double-sided with difficulty 2 or 3.
            // For example, double-sided at difficulty 2 ends with Change_color2, while difficulty
            // 1 keeps Change_color.
            if (DoubleSidedPiromid == true && levelDifficulty == 2 || DoubleSidedPiromid == true && levelDifficulty == 3)
            {
                right_side_Mat = target.Change_color2;
                Current_Mat = right_side_Mat;
                rend.material = Current_Mat;
            }
        }
    }
    private void OnDisable()
    {
        CubeControllerScript.Rotate -= initCube;
    }
}
