/*
 * Sets up the scene when it loads. The first load of a day resets the day's time state, locks
 * input and starts the wake-up sequence. Later loads on the same day only check whether the
 * current task needs the telephone. The split depends on GameManager.firstLoading, which this code
 * clears and NewDay sets again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CutScene_manager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if (GameManager.instance.firstLoading ) {
            AudioManager.instance.PlayMusic("morning");
            Debug.Log("firstLoad");
         
            GameManager.instance.endOfTheDay = false;
            GameManager.instance.dayTime = 0;

            GameManager.instance.player.isInputEnable = false;

            if(GameManager.instance.currentDay == 3 || GameManager.instance.currentDay == 4 || GameManager.instance.currentDay == 5) {
                GameManager.instance.isLadderInteractable = true;
            } else {
                GameManager.instance.isLadderInteractable = false;
            }

            // Clearing the flag here makes later reloads of this scene on the same day take the
            // else branch.
            GameManager.instance.firstLoading = false;


            Ring.alreadyentered = false;
            StartCoroutine(WakeUp());
            if(GameManager.instance.currentDay == 0 && GameManager.instance.currentTask == 0) {
                GameManager.instance.AddMessage(MessagesPanel.ProcessMessage("A1"));
                GameManager.instance.StopPlayer();
            }

            // Each FindObjectOfType call needs a PopupManager in the scene; the day panel is shown
            // and then destroyed two seconds later.
            if (FindObjectOfType<PopupManager>().dayPanel != null) {
                FindObjectOfType<PopupManager>().dayPanel.SetActive(true);
                Destroy(FindObjectOfType<PopupManager>().dayPanel, 2);

            }


        } else {
            if(FindObjectOfType<TaskManager>().taskList[GameManager.instance.currentTask].GetComponent<Task>().taskScene.Equals("DaughterCall")) {
                AudioManager.instance.LatePlay("telephone"); 
            }
        }
    }

    private void Awake()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator WakeUp()
    {
        if(GameManager.instance.morningRise != null) {
            GameManager.instance.morningRise.SetRinging(true);
        }
        yield return new WaitForSeconds(4);
        // On day 0 input stays locked, because the opening message is queued and
        // GameManager.Update turns input back on once it is dismissed.
        if (GameManager.instance.currentDay != 0) {
            GameManager.instance.player.SetInput();
        }
        if (GameManager.instance.currentDay == 3 && GameManager.instance.currentTask == 0) {
            GameManager.instance.AddMessage(MessagesPanel.ProcessMessage("D1"));
            GameManager.instance.StopPlayer();
        }
    }
}
