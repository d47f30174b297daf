/*
 * Plays the ending dialogue from endCall, then shows a credits panel with music, and any key
 * pressed on the credits quits the application. Lines advance on Space. A line with a nonzero time
 * hides the button and blocks Space until the timer passes that time. Whether pannelloCrediti is
 * active decides between the two phases: while it is active, Update only watches for a key to
 * quit.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class FinalSceneSystem : MonoBehaviour
{
    public DialogueCall endCall;
    public GameObject interactionButton;
    /// <summary>
    /// Public, but Start sets it to true and Update uses it as the gate for Space.
    /// </summary>
    public bool canProceed;
    public List<string> lines;
    public List<float> times;
    public TextMeshProUGUI dialogueBox;
    private float timer;
    private int currentText;
    public GameObject pannelloCrediti;
    private bool canActivatePanel;
    // Start is called before the first frame update
    void Start()
    {
        timer = 0;
        currentText = 0;
        canActivatePanel = false;
        lines = new List<string>();
        times = new List<float>();
        // Copied into new lists so the asset's lists are not changed. times must have at least as
        // many entries as lines.
        foreach (var item in endCall.lines) {
            lines.Add(item);
        }
        foreach (var item in endCall.times) {
            times.Add(item);
        }
        canProceed = true;
        // An empty endCall.lines throws here.
        UpdateDialogueText(lines[0]);
    }

    // Update is called once per frame
    void Update()
    {
        if (!(pannelloCrediti.activeSelf)){ 
            if (canProceed) {
                if (Input.GetKeyDown(KeyCode.Space)) {
                    // Advancing before the bounds check means the Space press that moves past the
                    // last line starts the credits in the same frame.
                    currentText++;
                    if (currentText < lines.Count) {
                        UpdateDialogueText(lines[currentText]);
                        if (times[currentText] != 0) {
                            canProceed = false;
                            interactionButton.SetActive(false);
                            timer = 0;
                        }
                    } else {
                        // Stops the current music before starting "credits", shows the panel and
                        // hides the button. The return skips the rest of this frame.
                        AudioManager.instance.StopMusic();
                        AudioManager.instance.PlayMusic("credits");                        
                        pannelloCrediti.SetActive(true);
                        interactionButton.SetActive(false);
                        return;
                    }
                }
            } else {
                // The wait for a timed line. When the timer passes the current line's time, Space
                // is accepted again and the button reappears.
                timer += Time.deltaTime;
                if (timer > times[currentText]) {
                    if (currentText < lines.Count) {
                        canProceed = true;
                        interactionButton.SetActive(true);
                        timer = 0;
                    } else {
                        AudioManager.instance.StopMusic();
                        AudioManager.instance.PlayMusic("credits");
                        pannelloCrediti.SetActive(true);
                        interactionButton.SetActive(false);
                        return;
                    }
                }
            }
        }else if(Input.anyKeyDown) {
            Application.Quit();
            Debug.Log("Robin");
        }
    }
    /// <summary>
    /// Unlike the dialogue in DaughterCall, the text is shown as it is and "||" is not turned into
    /// a line break.
    /// </summary>
    void UpdateDialogueText(string str) {
        dialogueBox.text = str;
    }
}
