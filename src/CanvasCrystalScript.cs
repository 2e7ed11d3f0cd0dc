/*
 * Places this object 20 units below the target's currently selected start position whenever it is
 * enabled, and moves it to the world origin on disable or when DefaultPosition is called.
 */
using UnityEngine;

public class CanvasCrystalScript : MonoBehaviour
{
    private Vector3 StartPos;
    public ExtraCrysScript target;

    private void OnEnable()
    {
        StartPos = target.startposes[target.random_number];
        StartPos.y -= 20f;
        transform.position = StartPos;
    }
    private void OnDisable()
    {
        transform.position = new Vector3(0, 0, 0);
    }

    public void DefaultPosition()
    {
        transform.position = new Vector3(0, 0, 0);
    }
    public void StartPosition(float x, float y, float z)
    {
        transform.position = new Vector3(x, y, z);
    }
}
