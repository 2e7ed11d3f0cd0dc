using UnityEngine;

//Path marker of the robot's way on
public class SecondPathScript : MonoBehaviour
{
    public Renderer rend;

    void Awake()
    {
        rend = GetComponent<Renderer>();
    }
}
