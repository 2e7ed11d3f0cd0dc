/*
 * Drives combo text effects with DOTween: PunchText pulses the scale, and ScaleText shakes the
 * position, then restores unit scale and hides the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ComboScript : MonoBehaviour
{

    public void PunchText(int vibrato)
    {
        StartCoroutine(punch(vibrato));
    }

    private void OnEnable()
    {
        transform.localScale = new Vector3(1f, 1f, 1f);
    }
    IEnumerator punch(int vibrato)
    {
        // Zero elasticity keeps the pulse from swinging back past the original scale, and vibrato
        // sets how many times it shakes.
        transform.DOPunchScale(new Vector3(0.4f, 0.4f, 0f), 0.4f, vibrato, 0f);
        yield return new WaitForSeconds(1f);
    }

    public void ScaleText()
    {
        StartCoroutine(ScaleT());
    }
    IEnumerator ScaleT()
    {
        transform.DOPunchPosition(new Vector3(1, 20, 0), 0.75f, 10, 1f, false);
        yield return new WaitForSeconds(0.7f);
        transform.localScale = new Vector3(1f, 1f, 1f);
        gameObject.SetActive(false);
    }
}
