using UnityEngine;

//Path marker on the cube the robot starts from; PlayerScript places it
public class FirstPathScript : MonoBehaviour
{
}
