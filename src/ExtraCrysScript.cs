/*
 * A crystal pickup that moves to a random entry of startposes each time it is enabled. When a
 * Player-tagged collider enters it, it calls EventController.AddExtraCrys and hides itself.
 */
using UnityEngine;

public class ExtraCrysScript : MonoBehaviour
{
    public EventController EContrl;
    //Places on the pyramid where the crystal may appear
    public Vector3[] startposes;
    public int random_number;

    private void OnEnable()
    {
        // Random.Range with ints excludes the upper bound, so the index runs 0..Length-1. With an
        // empty startposes the index is 0 and the next line throws.
        random_number = Random.Range(0, startposes.Length);
        transform.position = startposes[random_number];
    }

    private void OnTriggerEnter(Collider playerCollision)
    {
        if (playerCollision.tag == "Player")
        {
            EContrl.AddExtraCrys();
            StopLevel2();
        }
    }

    public void StopLevel2()
    {
        gameObject.SetActive(false);
    }
}
