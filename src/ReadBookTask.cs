/*
 * Reading minigame that walks through the children of markers in order. Each marker places and
 * sizes the bar and sets an accepted fill range. The first Space starts the fill, which grows at
 * completeSpeed. A second Space inside the range moves on to the next marker, while a press
 * outside the range, or an overfill, starts a fail flash that resets the fill and blocks input
 * until the flash fades. After the last marker the task ends, except on day 4, where days are
 * advanced and the next level is loaded instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ReadBookTask : TaskHandler
{
    [Space]
    [Header("Programmers Thing - Don't touch!")]
    public GameObject bar;
    public GameObject actionBar;
    public GameObject fullBar;
    public GameObject rightBar;
    public GameObject markers;
    /// <summary>
    /// Index of the marker child being read. NextMarker fetches the child at this index, so it must
    /// stay below the child count.
    /// </summary>
    int currentMarker;

    [Tooltip("Minimun acceptable value for timer increase")]
    public float minBarValue;
    [Tooltip("Maximum acceptable value for timer increase")]
    public float maxBarValue;
    float maxBarScale;
    [Tooltip("Action bar filling up speed")]
    public float completeSpeed;
    float currentSpeed;
    public Color barRightColor;
    public Color barFeedbackColor;
    public Color barFillingColor;

    Vector3 startPosition;
    Vector3 startScale;
    /// <summary>
    /// Set by the first Space so the fill starts growing; success and failure both clear it.
    /// </summary>
    bool startUnderline;

    [Space]
    [Header("Tuning")]

    [Tooltip("Input Button for action")]
    public string inputAxis = "Jump";

    [Tooltip("Error feedback speed")]
    public float feedbackSpeed = 0.1f;

    /// <summary>
    /// False during the fail flash; DeGlow sets it back to true when the fade finishes.
    /// </summary>
    private bool canInput;
    private float timerTask;

    /// <summary>
    /// Initialised here so the values are set before Start calls NextMarker.
    /// </summary>
    private void Awake() {
        currentMarker = 0;
        currentSpeed = 0f;
        startUnderline = false;
        canInput = true;
    }
    void Start()
    {

        AudioManager.instance.Play("book");
        NextMarker();
    }

    void Update()
    {
        if (canInput)
        {
            if (startUnderline)
            {
                // The fill's X scale is the fraction of the bar, clamped to 0 to 1.
                actionBar.transform.localScale
        = new Vector3(Mathf.Clamp(completeSpeed * Time.deltaTime + actionBar.transform.localScale.x, 0, 1),
        actionBar.transform.localScale.y,
        actionBar.transform.localScale.z);
                // The test adds one more step to the already-updated fill, so failure comes just
                // before 1: with a step of 0.02, the fill fails on reaching 0.99.
                if (completeSpeed * Time.deltaTime + actionBar.transform.localScale.x > 1)
                {
                    FailFeedback();
                    return;
                }
            }

            // Inclusive range; the colour shows whether a press now would succeed.
            if (actionBar.transform.localScale.x >= minBarValue && actionBar.transform.localScale.x <= maxBarValue)
                actionBar.GetComponent<Image>().color = barRightColor;
            else
                actionBar.GetComponent<Image>().color = barFillingColor;

            if (Input.GetKeyDown(KeyCode.Space))
            {
                // When currentMarker has reached the child count on day 4, a press starts one new
                // day and loads the next level.
                if (markers.transform.childCount <= currentMarker && GameManager.instance.currentDay == 4)
                {
                    GameManager.instance.NewDay();
                    SceneManager.LoadScene("Level" + (++GameManager.instance.currentDay));
                    return;
                }

                // The first press starts the fill and the second press judges it.
                if (startUnderline)
                {
                    if (actionBar.transform.localScale.x >= minBarValue && actionBar.transform.localScale.x <= maxBarValue)
                    {
                        currentMarker++;
                        startUnderline = false;
                        if (markers.transform.childCount > currentMarker)
                        {
                            NextMarker();
                            return;
                        }
                        else
                        {
                            // Day 4 calls NewDay twice and then pre-increments, so day 4 loads
                            // "Level5" with currentDay left at 5.
                            if (GameManager.instance.currentDay == 4)
                            {
                                GameManager.instance.NewDay();
                                GameManager.instance.NewDay();
                                SceneManager.LoadScene("Level" + (++GameManager.instance.currentDay));
                                return;
                            }

                            // On other days the task ends and the close sound plays. currentMarker
                            // now equals the child count, so NextMarker is not called again.
                            TaskEnd();
                            AudioManager.instance.Play("bookClose");
                        }
                    }
                    else
                    {
                        FailFeedback();
                    }

                }
                else
                {
                    startUnderline = true;
                }
            }
        }

    }

    /// <summary>
    /// Input stays off until DeGlow finishes, and the fill returns to zero, so a new start press is
    /// needed.
    /// </summary>
    void FailFeedback()
    {
        canInput = false;
        bar.GetComponent<Image>().color = barFeedbackColor;
        StartCoroutine(DeGlow());
        actionBar.transform.localScale
    = new Vector3(0,
    actionBar.transform.localScale.y,
    actionBar.transform.localScale.z);
        startUnderline = false;
    }

    /// <summary>
    /// A markers object with no child at currentMarker makes GetChild throw here. Example: min 0.2
    /// and max 0.5 give a band 0.3 of the bar wide.
    /// </summary>
    private void NextMarker()
    {
        Transform mark = markers.transform.GetChild(currentMarker);
        bar.transform.position = mark.position;
        minBarValue = mark.GetComponent<ReadBookMarker>().minAcceptedValue;
        maxBarValue = mark.GetComponent<ReadBookMarker>().maxAcceptedValue;
        maxBarScale = mark.GetComponent<ReadBookMarker>().markerLength;
        actionBar.transform.localScale = new Vector3(0, actionBar.transform.localScale.y, actionBar.transform.localScale.z);
        rightBar.transform.localScale = new Vector3(maxBarValue - minBarValue,
            rightBar.transform.localScale.y,
            rightBar.transform.localScale.z);
        // Y and Z are taken from actionBar, so the bar keeps the fill's vertical scale and only
        // its length changes.
        bar.transform.localScale = new Vector3(maxBarScale,
            actionBar.transform.localScale.y,
            actionBar.transform.localScale.z);

        // The band is reset to the bar's origin and then shifted by (min - 0.5) of the bar's
        // scaled width: min 0.2 moves it left by 0.3 widths.
        rightBar.transform.localPosition = Vector3.zero;
        rightBar.transform.position +=
            (minBarValue - 0.5f)
            * bar.transform.localScale.x
            * fullBar.transform.GetComponent<RectTransform>().rect.width
            * Vector3.right;

    }

    /// <summary>
    /// Each frame the colour keeps 1 - feedbackSpeed of its value: with 0.1 and a start of 1, every
    /// channel falls under 0.08 after about 24 frames. The colour then snaps to clear and input is
    /// turned back on. The do-while always waits at least one frame.
    /// </summary>
    IEnumerator DeGlow()
    {
        do
        {
            bar.GetComponent<Image>().color = Color.Lerp(bar.GetComponent<Image>().color, Color.clear, feedbackSpeed);
            yield return null;
        }
        while (!((bar.GetComponent<Image>().color.r < 0.08f
                && bar.GetComponent<Image>().color.g < 0.08f
                && bar.GetComponent<Image>().color.b < 0.08f
                && bar.GetComponent<Image>().color.a < 0.08f)));

        bar.GetComponent<Image>().color = Color.clear;
        canInput = true;
    }
}
