/*
 * Watering minigame. Holding the input button fills an action bar and releasing it drains the bar,
 * and the player must keep the fill inside a target band from minBarValue to maxBarValue for long
 * enough. Start picks the background sprite by day, applies changes for specific days, and sizes
 * and places the target band over the full bar. Update moves the fill, counts time only while the
 * fill stays in the band, and ends the task once that time passes timeTask; the water bar shows
 * progress as a fraction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlantWatering : TaskHandler
{
    public float endingTime;
	private bool interrupt;
	public GameObject background;
    [Space]
    [Header("Programmers Thing - Don't touch!")]
    public GameObject actionBar;
    public GameObject fullBar;
    public GameObject rightBar;
    public GameObject waterBar;
    public Text timerText;
	public Sprite flower1;
	public Sprite flower2;
	public Sprite flower3;

    [Tooltip("Minimun acceptable value for timer increase")]
    public float minBarValue;
    [Tooltip("Maximum acceptable value for timer increase")]
    public float maxBarValue;
    /// <summary>
    /// Vertical scale of the full bar, used to turn band fractions into an on-screen offset.
    /// </summary>
    float maxBarScale;
    [Tooltip("Action bar filling up speed")]
    public float upSpeed;
    [Tooltip("Action bar emptying down speed")]
    public float downSpeed;

    Vector3 startPosition;
    float timerTask;

    [Tooltip("Time for task success")]
    public float timeTask;


    [Space]
    [Header("Tuning")]

    [Tooltip("Input Button for action")]
    public string inputAxis = "Jump";

    public Color actionBarBase = Color.cyan;
    public Color actionBarGood = Color.green;

    // Start is called before the first frame update
    void Start()
    {
        AudioManager.instance.Play("Water");
        SpriteRenderer image = background.GetComponent<SpriteRenderer>();
		// Day 1 or earlier uses flower1, days 2 to 4 use flower2, and later days use flower3.
		if (GameManager.instance.currentDay <= 1)
			image.sprite = flower1;
		if (GameManager.instance.currentDay <= 4 && GameManager.instance.currentDay > 1)
			image.sprite = flower2;
		if (GameManager.instance.currentDay > 4)
			image.sprite = flower3;
        // Day 2 starts hideBar, which ends the task on its own. Day 3 raises the band's lower edge
        // by 0.08: a band of 0.4 to 0.6 becomes 0.48 to 0.6.
        switch (GameManager.instance.currentDay) {
            case 2:
                StartCoroutine(hideBar());
                break;
            case 3:
                minBarValue += 0.08f;
                break;
        }
        actionBar.transform.localScale
            = new Vector3(actionBar.transform.localScale.x,
            0,
            actionBar.transform.localScale.z);

        maxBarScale = fullBar.transform.localScale.y;
        // The band's height is max minus min, computed after the day changes, so the day-3 example
        // gives 0.12.
        rightBar.transform.localScale = new Vector3(rightBar.transform.localScale.x,
            maxBarValue - minBarValue,
            rightBar.transform.localScale.z);


        // Moves the band up from its placed position by minBarValue times the bar's rect height
        // times its scale, so its lower edge sits at the min fraction.
        rightBar.transform.position +=
            minBarValue * Vector3.up
            * fullBar.transform.GetComponent<RectTransform>().rect.height
            * maxBarScale;

        timerTask = 0;
    }

    // Update is called once per frame
    void Update()
    {
        float speed = 0;

        // The bar rises at upSpeed per second for as long as the button is held.
        if (Input.GetButton(inputAxis)) {
            speed = upSpeed;
        } else {
            speed = -downSpeed;
        }

        // Clamped to 0 to 1. Example: upSpeed 0.5 over a 0.02 s frame adds 0.01.
        actionBar.transform.localScale
            = new Vector3(actionBar.transform.localScale.x,
            Mathf.Clamp(speed * Time.deltaTime + actionBar.transform.localScale.y,0,1), 
            actionBar.transform.localScale.z);
        
        // Both bounds are inclusive. Leaving the band resets the count to zero, so the time inside
        // must be continuous.
        if (actionBar.transform.localScale.y >= minBarValue && actionBar.transform.localScale.y <= maxBarValue) {
            timerTask += Time.deltaTime;
            actionBar.GetComponent<Image>().color = actionBarGood;
        } else {
            timerTask = 0;
            actionBar.GetComponent<Image>().color = actionBarBase;
        }
		
        // Day 5 skips TaskEnd and goes straight to the next level; other days call TaskEnd. The
        // check repeats every frame the count stays over the limit.
        if (timerTask > timeTask) {
            AudioManager.instance.StopSounds();
            if (GameManager.instance.currentDay == 5) {
                GameManager.instance.NewDay();
                SceneManager.LoadScene("Level" + (++GameManager.instance.currentDay));
            } else {
                TaskEnd();
            }

        }

        // Progress ratio: 1.5 s of a 3 s goal gives a scale of 0.5.
        waterBar.transform.localScale = new Vector3(
            waterBar.transform.localScale.x,
            timerTask/timeTask,
            waterBar.transform.localScale.z);
    }
    /// <summary>
    /// With the default hideBarTime of 5, the band turns transparent at 5 s and the task ends at 10
    /// s whatever the player's progress.
    /// </summary>
    IEnumerator hideBar() {
        yield return new WaitForSeconds(hideBarTime);
        rightBar.GetComponent<Image>().color = Color.clear;
        yield return new WaitForSeconds(hideBarTime);
        TaskEnd();
    }
    public float hideBarTime = 5;

}
