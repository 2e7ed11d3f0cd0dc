/*
 * An extra-life pickup that moves to a random entry of startposes whenever enabled. Once a
 * Player-tagged collider enters it, it calls EventController.AddExtraLife and deactivates itself.
 */
using UnityEngine;

public class ExtraLifeScript : MonoBehaviour
{
    public EventController EContrl;
    //Places on the pyramid where the extra life may appear
    public Vector3[] startposes;

    private void OnEnable()
    {
        transform.position = startposes[Random.Range(0, startposes.Length)];
    }

    private void OnTriggerEnter(Collider playerCollision)
    {
        if (playerCollision.tag == "Player")
        {
            EContrl.AddExtraLife();
            StopLevel2();
        }
    }

    public void StopLevel2()
    {
        gameObject.SetActive(false);
    }
}
