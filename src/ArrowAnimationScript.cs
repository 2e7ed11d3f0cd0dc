using UnityEngine;
using DG.Tweening;

public class ArrowAnimationScript : MonoBehaviour
{
    private Tween Punch;

    //Arrow button answers the tap
    public void StartArrowPunch(float strength)
    {
        PunchArrow(new Vector3(strength, strength, 0f), 0.3f);
    }

    //Arrow buttons call for attention at the tutorial start
    public void StartArrowPunchStartUp()
    {
        PunchArrow(new Vector3(0.2f, 0.2f, 0f), 0.6f);
    }

    private void PunchArrow(Vector3 strength, float duration)
    {
        Punch.Kill();
        transform.localScale = new Vector3(1f, 1f, 1f);
        Punch = transform.DOPunchScale(strength, duration, 5, 1f);
    }
}
