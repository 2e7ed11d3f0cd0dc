using UnityEngine;

public class GradientScript : MonoBehaviour
{
    public EventController eCtrl;

    //Background gradient in the colours of the current world
    public void ChangeColor()
    {
        Material background = GetComponent<Renderer>().material;
        background.SetColor("_TopColor", eCtrl.TopColor);
        background.SetColor("_BottomColor", eCtrl.BottomColor);
    }
}
