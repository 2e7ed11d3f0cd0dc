using UnityEngine;

//Path sprite of the robot's way on
public class PathSpriteScript : MonoBehaviour
{
    public static Renderer rend;

    void Awake()
    {
        rend = GetComponent<Renderer>();
    }
}
