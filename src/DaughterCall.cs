/*
 * Plays a phone-call dialogue chosen by the current day, one line at a time, and then ends the
 * task. Start copies the chosen DialogueCall's lines and times into local lists and shows the
 * first line. Update then moves to the next line on each press of the interaction key. A line with
 * a nonzero time locks input and hides the button until that many seconds have passed. The caller
 * panel switches between fully opaque and half-transparent according to the parity of the line
 * index, and TaskEnd runs once the index passes the last line.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DaughterCall : TaskHandler
{
    public TextMeshProUGUI dialogueBox;
    public GameObject interactionButton;

    /// <summary>
    /// Index shared by lines and times, so times needs at least as many entries as lines.
    /// </summary>
    private int currentText;
    List<string> lines;
    List<float> times;
    public DialogueCall dayOne;
    public DialogueCall dayTwo;
    public DialogueCall dayThree;
    public DialogueCall dayFour;
    public DialogueCall dayFive;
	public GameObject callerPanel;
    public Sprite medicImage;

    public KeyCode interactionKey;

    /// <summary>
    /// True while the key may advance the dialogue; false while a timed line is being waited out.
    /// </summary>
    bool canProceed;
    [SerializeField] float timer;
    public float baseWaitTime = 0.4f;
    int callerLineParity = 1;

    // Start is called before the first frame update
    void Start()
    {
        AudioManager.instance.StopSounds();
        lines = new List<string>();
        times = new List<float>();
        timer = 0;
        currentText = 0;
        // dayOne is the fallback. currentDay 1 to 4 select dayTwo to dayFive, and day 3 also shows
        // the medic image opaque and sets callerLineParity to 0.
        DialogueCall call = dayOne;
        if (GameManager.instance.currentDay == 1)
        {
            call = dayTwo;
        }
        if(GameManager.instance.currentDay == 2) { 
            call = dayThree;
        }
        if (GameManager.instance.currentDay == 3) {
            call = dayFour;
            callerPanel.GetComponent<Image>().sprite = medicImage;
            callerPanel.GetComponent<Image>().color = Color.white;
            callerLineParity = 0;
        }else
			callerPanel.GetComponent<Image>().color = new Color(1,1,1,0.5f);
        if(GameManager.instance.currentDay == 4) { 
            call = dayFive;
        }
        // Items go into freshly created lists, so changes to lines or times here leave the asset's
        // lists untouched. An empty lines list makes the first-line display below throw.
        foreach (var item in call.lines)
        {
            lines.Add(item);
        }
        foreach (var item in call.times)
        {
            times.Add(item);
        }

        // The first line is shown at once; its time is never waited on.
        UpdateDialogueText(lines[currentText]);
        canProceed = true;
        interactionButton.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (canProceed)
        {
            if (Input.GetKeyDown(interactionKey))
            {
                // The index advances before the bounds check, so the press that moves past the
                // last line ends the task in that same frame. The panel colour is still updated on
                // that final press.
                currentText++;
				// Example with callerLineParity 1: currentText 3 gives 3%2 = 1, so the panel is
				// opaque; currentText 4 gives 0, so it is half-transparent.
				if(currentText%2==callerLineParity)
					callerPanel.GetComponent<Image>().color = Color.white;
				else
					callerPanel.GetComponent<Image>().color = new Color(1,1,1,0.5f);
                if (currentText < lines.Count)
                {
                    UpdateDialogueText(lines[currentText]);
                    // A zero time lets the very next press advance. A nonzero time starts the wait
                    // with the timer reset.
                    if (times[currentText] != 0)
                    {
                        canProceed = false;
                        interactionButton.SetActive(false);
                        timer = 0;
                    }
                }
                else
                {
                    TaskEnd();
                    
                }
            }
        }
        else
        {
            // Example: with a time of 2 for this line, input unlocks on the first frame after
            // about two seconds have built up.
            timer += Time.deltaTime;
            if (timer > times[currentText])
            {
                if (currentText < lines.Count)
                {
                    canProceed = true;
                    interactionButton.SetActive(true);
                    timer = 0;
                }
                else
                {
                    TaskEnd();
                }
            }
        }

    }

    private void IncreaseDialogue()
    {
        currentText++;
    }

    /// <summary>
    /// A "||" in the asset text becomes a line break, so "Hi||Mom" shows on two lines.
    /// </summary>
    void UpdateDialogueText(string str)
    {
        dialogueBox.text = str.Replace("||", "\n");
    }
    
}
