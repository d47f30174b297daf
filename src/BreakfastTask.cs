/*
 * Runs a key-combo task: the player must press the keys in elements in order, and each correct key
 * turns the matching panel child green. A wrong key clears the progress and all the colours.
 * Finishing the combo reloads the current scene. On day 4 the list is empty and any key ends the
 * task through TaskEnd instead. RemoveObjects sets the visible items, their sprites and any extra
 * keys for the day.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class BreakfastTask : TaskHandler
{
    public GameObject mainCamera;
    public GameObject elementsPanel;
    public Sprite milkShape;
    public Sprite rotApple;
    public Sprite keys;
    public GameObject popup;

    private bool taskComplete;
    private int positionInList;
    private KeyCode currentChar;
    /// <summary>
    /// Start fills this with J then K; day 3 adds L and I, and day 4 clears it. Entry i must line
    /// up with panel child i.
    /// </summary>
    public List<KeyCode> elements = new List<KeyCode>();

    // Start is called before the first frame update
    void Start()
    {

        AudioManager.instance.Play("fridge");
        elements.Add(KeyCode.J);
        elements.Add(KeyCode.K);
        RemoveObjects();
    }

    // Update is called once per frame
    void Update()
    {
        // taskComplete stops the work from repeating in the frames before the reloaded scene
        // replaces this one.
        if(taskComplete == true) {
            return;
        }
        // Day 4 is left out here because its empty list makes positionInList equal Count from the
        // start. On day 0, with J and K, the position reaches 2 after two correct keys and the
        // scene reloads.
        if (positionInList == elements.Count && GameManager.instance.currentDay != 4 && taskComplete == false) {
            if(GameManager.instance.currentDay == 0) {
                GameManager.instance.AddMessage(MessagesPanel.ProcessMessage("A3"));
            }
            
            Debug.Log(elements.Count);
            AudioManager.instance.Play("fridge");
            SceneManager.LoadScene(GameManager.instance.currentScene);
            taskComplete = true;

        } else if(GameManager.instance.currentDay == 4 && taskComplete == false && Input.anyKeyDown) {
            taskComplete = true;
            TaskEnd();
            return;
        }
        else if (Input.anyKeyDown) {
            foreach (KeyCode kcode in System.Enum.GetValues(typeof(KeyCode))) {
                if (Input.GetKeyDown(kcode)) {
                    currentChar = kcode;
                }
            }
            // Any key other than the expected one, including keys unrelated to the task, resets
            // the combo.
            if (currentChar == elements[positionInList]) {
               
                elementsPanel.transform.GetChild(positionInList).GetComponent<Image>().color = Color.green;
                positionInList++;
            } else {
                ResetCombo();
            }
        }
    }


    void ResetCombo()
    {
        positionInList = 0;
        for (int i = 0; i < elementsPanel.transform.childCount; i++) {
            elementsPanel.transform.GetChild(i).GetComponent<Image>().color = Color.white;
        }
    }

    /// <summary>
    /// Days 0 and 2 hide children 2 to 4, which leaves two items for J and K. Day 1 does the same
    /// and also swaps child 1's sprite. Day 3 keeps four items for four keys. Days not listed keep
    /// all five children visible.
    /// </summary>
    void RemoveObjects()
    {
        switch(GameManager.instance.currentDay) {
            case 0:
                elementsPanel.transform.GetChild(4).gameObject.SetActive(false);
                elementsPanel.transform.GetChild(3).gameObject.SetActive(false);
                elementsPanel.transform.GetChild(2).gameObject.SetActive(false);
                break;
            case 1:
                elementsPanel.transform.GetChild(4).gameObject.SetActive(false);
                elementsPanel.transform.GetChild(3).gameObject.SetActive(false);
                elementsPanel.transform.GetChild(2).gameObject.SetActive(false);
                elementsPanel.transform.GetChild(1).GetComponent<Image>().sprite = milkShape;
                elementsPanel.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
                break;
            case 2:
                elementsPanel.transform.GetChild(4).gameObject.SetActive(false);
                elementsPanel.transform.GetChild(3).gameObject.SetActive(false);
                elementsPanel.transform.GetChild(2).gameObject.SetActive(false);
                break;
            case 3:
                elementsPanel.transform.GetChild(4).gameObject.SetActive(false);
                elementsPanel.transform.GetChild(1).GetComponent<Image>().sprite = keys;
                elementsPanel.transform.GetChild(0).GetComponent<Image>().sprite = rotApple;
                elements.Add(KeyCode.L);
                elements.Add(KeyCode.I);
                break;
            case 4:
                elementsPanel.transform.GetChild(4).gameObject.SetActive(false);
                elementsPanel.transform.GetChild(3).gameObject.SetActive(false);
                elementsPanel.transform.GetChild(2).gameObject.SetActive(false);
                elementsPanel.transform.GetChild(1).gameObject.SetActive(false);
                elementsPanel.transform.GetChild(0).gameObject.SetActive(false);
                elements.Clear();
                break;
        }
    }


    /// <summary>
    /// Waits two seconds, then reloads the current scene.
    /// </summary>
    IEnumerator hidePopup()
    {
        yield return new WaitForSeconds(2);
        Debug.Log("QEQWE");
        SceneManager.LoadScene(GameManager.instance.currentScene);
    }
}
