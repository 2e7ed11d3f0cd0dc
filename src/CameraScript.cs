/*
 * Sets the camera's orthographic size and resting height from the screen aspect ratio, then moves
 * the camera with DOTween sequences between a near play position and a farther rest position. The
 * rest moves read YplaceCam, so SetCamSize must run before them; OnEnableSeq does this first, and
 * once its move finishes it calls eCtrl's start-up connect function. SetupCamSeqOn moves the
 * camera in, and for level 0 it then shows the tutorial menu and runs the arrow hints. Each move
 * replaces CamSeq with a new sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class CameraScript : MonoBehaviour
{

    public EventController eCtrl;
    public GameObject MainMenu;
    public GameObject TutorialMenu;
    public GameObject GameMenu;
    /// <summary>
    /// Screen width divided by height, times 100, so a portrait screen gives a value under 100.
    /// </summary>
    public float aspect;
    private Sequence CamSeq;
    /// <summary>
    /// Camera height for the rest position. It stays 0 until SetCamSize runs.
    /// </summary>
    private float YplaceCam;

    public Camera thiscam;
    public Localiz localize;
    public Text tutorialSubHeader;

    public ArrowAnimationScript ArrowUp;
    public ArrowAnimationScript ArrowDown;
    public ArrowAnimationScript ArrowLeft;
    public ArrowAnimationScript ArrowRight;
    public GameObject Arrows;


    public void SetCamSize()
    {
        // For example, 1080x1920 gives 56.25, which takes the last branch (size 10.5, height
        // 16.6), while 720x1080 gives about 66.7, which takes the first branch.
        aspect = (100f * ((float)Screen.width / (float)Screen.height));
        if (aspect > 66)
        {
            thiscam.orthographicSize = 9f;
            YplaceCam = 15.6f;
        }
        else if (aspect > 61)
        {
            thiscam.orthographicSize = 9.5f;
            YplaceCam = 15.6f;
        }
        else
        {
            thiscam.orthographicSize = 10.5f;
            YplaceCam = 16.6f;
        }
    }
    public void SetupCamSeqOn(int level)
    {
        StartCoroutine(SetupCamSeqOn1(level));
    }
    /// <summary>
    /// The tutorial waits for the move-in to finish, so the menu never appears while the camera is
    /// still moving.
    /// </summary>
    IEnumerator SetupCamSeqOn1(int level)
    {

        CamSeq = DOTween.Sequence()
       .Append(transform.DOMove(new Vector3(8.4f, 11f, -3.65f), 2.0f, false))
       .SetEase(Ease.OutQuad);
        CamSeq.PlayForward();
        yield return CamSeq.WaitForCompletion();

        if (level == 0)
        {
            TutorialMenu.SetActive(true);
            StartCoroutine(TutorialPhase1Routine());
        }
    }
    IEnumerator TutorialPhase1Routine()
    {
        yield return new WaitForSeconds(0.4f);
        tutorialSubHeader.text = localize.TutorialText2;
        yield return new WaitForSeconds(0.2f);

        // Arrows is checked again after each wait, so if the arrows were hidden in the meantime no
        // punch starts.
        if (Arrows.activeSelf)
        {
            ArrowUp.StartArrowPunchStartUp();
            ArrowDown.StartArrowPunchStartUp();
            ArrowLeft.StartArrowPunchStartUp();
            ArrowRight.StartArrowPunchStartUp();
        }
        yield return new WaitForSeconds(1f);

        if (Arrows.activeSelf)
        {
            ArrowUp.StartArrowPunchStartUp();
            ArrowDown.StartArrowPunchStartUp();
            ArrowLeft.StartArrowPunchStartUp();
            ArrowRight.StartArrowPunchStartUp();
        }
    }

    public void SetupCamSeqOff()
    {
        CamSeq = DOTween.Sequence()
            .Append(transform.DOMove(new Vector3(11f, YplaceCam, -1.05f), 2.0f, false))
             .SetEase(Ease.OutQuad);
        CamSeq.PlayForward();
    }
    /// <summary>
    /// This only runs when a caller passes it to StartCoroutine or yields on it, and it finishes
    /// when the move completes.
    /// </summary>
    public IEnumerator SetupCamSeqOnEnable()
    {
        CamSeq = DOTween.Sequence()
                .Append(transform.DOMove(new Vector3(11f, YplaceCam, -1.05f), 2.0f, false))
                .SetEase(Ease.OutQuad);
        CamSeq.PlayForward();

        yield return CamSeq.WaitForCompletion();
    }

    public void OnEnableCam()
    {
        StartCoroutine(OnEnableSeq());

    }
    IEnumerator OnEnableSeq()
    {
        // The size and YplaceCam must be set before the rest position below is built.
        SetCamSize();
        MainMenu.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        CamSeq = DOTween.Sequence()
                .Append(transform.DOMove(new Vector3(11f, YplaceCam, -1.05f), 2.0f, false))
                .SetEase(Ease.OutQuad);
        CamSeq.PlayForward();

        yield return CamSeq.WaitForCompletion();
        // This is reached only after the two-second move completes.
        eCtrl.ConnectToGoogleFunctionAtStart();
    }
}
