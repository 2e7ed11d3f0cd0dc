/*
 * Keeps the four direction marks of the arrow buttons in step: ChangeArrowsState shows only the
 * mark whose direction string matches and hides the rest.
 */
using UnityEngine;

public class ArrowsButtonScript : MonoBehaviour
{
    //Marks of the arrow buttons, one shows the robot's current direction
    public GameObject upArrowOn;
    public GameObject downArrowOn;
    public GameObject leftArrowOn;
    public GameObject rightArrowOn;

    public void ChangeArrowsState(string direction)
    {
        upArrowOn.SetActive(direction == "up");
        downArrowOn.SetActive(direction == "down");
        leftArrowOn.SetActive(direction == "left");
        rightArrowOn.SetActive(direction == "right");
    }

    /// <summary>
    /// The empty string matches none of the four names, so every mark goes off.
    /// </summary>
    public void ChangeArrowsStateToDefault()
    {
        ChangeArrowsState(string.Empty);
    }
}
