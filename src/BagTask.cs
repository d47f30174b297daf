/*
 * Runs a timed key-matching minigame over the item images in a panel. The day number decides which
 * panel children go into the item list and how much random time is cut from each window. A chain
 * of coroutines lights the items one at a time. While an item is lit, pressing its grab key marks
 * it matched and adds a glowing copy of it. Missing a window clears every match and glow and
 * starts the chain again from the first item; once every item is matched, the task ends.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BagTask : TaskHandler
{
    public GameObject glowPrefab;
    /// <summary>
    /// The random cut can reach this value times the current day; on day 2, Start sets it to 1.1,
    /// so up to 2.2 seconds can be taken off a window.
    /// </summary>
    [Tooltip("DA SOTTRARRE AI VARI BASE TIME , NON METTERE TROPPO GROSSO , viene gia moltiplicato per il numero del livello quindi cauti")]
    public float randomModifier;

    public GameObject elementsPanel;

    public bool[] rightObjects = new bool[10];

    private KeyCode currentChar;

    public bool startSequence = true;
    public List<BaseBagItems> objects;
    public Color itemActiveColor = Color.green;
    public Color glowColor = Color.green;
    public float glowScale = 1.2f;
    public bool doingGood;
    private bool win;
    private int pos;
    // Start is called before the first frame update
    void Start()
    {
        SetGameObjects();
        AudioManager.instance.LatePlay("bag");
        // When SetGameObjects added nothing, as on day 2, every panel child that is still active
        // is taken instead.
        if (objects.Count == 0) {
            for (int i = 0; i < elementsPanel.transform.childCount; i++) {
                if (elementsPanel.transform.GetChild(i).gameObject.activeSelf) {
                    objects.Add(elementsPanel.transform.GetChild(i).GetComponent<BaseBagItems>());
                }
            }
        }
        if (GameManager.instance.currentDay == 2) {
            randomModifier = 1.1f;
        }
        if (GameManager.instance.currentDay == 3) {
            randomModifier = 1.5f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        foreach(BaseBagItems b in objects) {
            if(b.isActive == true) {
                b.GetComponent<Image>().color = itemActiveColor;
            } else {
                b.GetComponent<Image>().color = Color.white;
            }
        }

        // win ends up true only when every item is matched, because the loop stops at the first
        // unmatched item; with an empty list, win keeps its previous value.
        foreach(BaseBagItems b in objects) {
            if(b.matched == false) {
                win = false;
                break;
            } else {
                win = true;
            }    
        }

        if(win == true) {
            GameManager.instance.readyToHangOut = true;
            AudioManager.instance.LatePlay("bag");
            TaskEnd();
        }


        // startSequence works as a one-shot latch: it is cleared at once, so only one 2-second
        // start delay runs, and ActivateObject sets it again after a miss to restart the chain.
        if (startSequence == true) {
           StartCoroutine(SetSequenceReady());
            startSequence = false;
        }


        if (Input.anyKeyDown) {
            // Every KeyCode is scanned; if several keys went down in the same frame, the last one
            // in enum order is kept.
            foreach (KeyCode kcode in System.Enum.GetValues(typeof(KeyCode))) {
                if (Input.GetKeyDown(kcode)) {
                    currentChar = kcode;
                }
            }
            CheckList(currentChar);
        }
    }

    void CheckList(KeyCode code)
    {
        // A key counts only for items that are lit at that moment; a wrong key is ignored, and a
        // miss is detected only when the window runs out.
        foreach (BaseBagItems b in objects) {
            if (b.isActive == true) {
                if (b.grabCode == code) {
                    b.matched = true;

                    // A destroyed glow compares equal to null under Unity's object equality, so
                    // after a reset a new glow is built the next time the item is matched.
                    if (b.glowImage == null) {
                        GameObject newglowObject = Instantiate(glowPrefab, b.gameObject.transform.parent);
                        newglowObject.transform.position = b.gameObject.transform.position;
                        // Putting the glow just after the item among its siblings makes the UI
                        // draw it on top of the item.
                        newglowObject.transform.SetSiblingIndex(b.gameObject.transform.GetSiblingIndex() + 1);
                        newglowObject.GetComponent<Image>().sprite = b.gameObject.GetComponent<Image>().sprite;
                        newglowObject.transform.localScale *= glowScale;
                        newglowObject.GetComponent<Image>().color = glowColor;

                        b.glowImage = newglowObject.GetComponent<Image>();
                        Debug.Log("Instanziato");


                    }

                }

            }
        }
    }

    IEnumerator SetSequenceReady()
    {
        yield return new WaitForSeconds(2f);
        StartCoroutine(ActivateObject());
    }

    IEnumerator ActivateObject()
    {
        // Once pos passes the last item the chain just stops, and Update detects the win.
        if (pos < objects.Count) {
            objects[pos].isActive = true;
            // Timing for every position is read from the first item, and the clamp sets only a
            // floor; with baseOnTime 3 on day 2 and randomModifier 1.1, the wait falls between 0.8
            // and 3 seconds.
            yield return new WaitForSeconds(Mathf.Clamp(objects[0].baseOnTime - Random.Range(0, randomModifier * GameManager.instance.currentDay), 0.8f, Mathf.Infinity));

            // The match is checked only after the whole window has passed, so an early key press
            // still waits out the rest of it.
            if (objects[pos].matched == true) {
                // The pause before the next item is baseChangeTime minus baseOnTime, also
                // shortened at random, with a floor of 0.8 seconds.
                yield return new WaitForSeconds(Mathf.Clamp(objects[0].baseChangeTime - objects[0].baseOnTime - Random.Range(0, randomModifier * GameManager.instance.currentDay), 0.8f, Mathf.Infinity));
                pos++;
                StartCoroutine(ActivateObject());
            } else {
                objects[pos].isActive = false;
                // Setting startSequence makes Update start a new 2-second delay and run the chain
                // again from item 0.
                startSequence = true;
                pos = 0;

                foreach (BaseBagItems b in objects) {
                    b.isActive = false;
                    b.matched = false;
                }

                for (int i = 0; i < elementsPanel.transform.childCount; i++) {
                    // Glows are found by the name Instantiate gives to clones of the prefab; they
                    // are created under the item's parent, so this finds them only when that
                    // parent is elementsPanel.
                    if (elementsPanel.transform.GetChild(i).name == glowPrefab.name + "(Clone)") {
                        Destroy(elementsPanel.transform.GetChild(i).gameObject);
                    }
                }

                yield return null;
            }
        }
    }


    /// <summary>
    /// Picks items by their index in the panel for each day and hides the rest: days 0 and 1 use
    /// children 0 to 5, days 3 and 4 use children 4 onward, and day 5 uses children 0 to 6. Other
    /// days add nothing and hide nothing.
    /// </summary>
    void SetGameObjects()
    {
        switch (GameManager.instance.currentDay) {
            case 0:
                for (int i = 0; i < elementsPanel.transform.childCount; i++) {
                    if (i < 6) {
                        objects.Add(elementsPanel.transform.GetChild(i).GetComponent<BaseBagItems>());
                    } else {
                            elementsPanel.transform.GetChild(i).gameObject.SetActive(false);
                        
                    }
                }
                break;

            case 1:
                for (int i = 0; i < elementsPanel.transform.childCount; i++) {
                    if (i < 6) {
                        objects.Add(elementsPanel.transform.GetChild(i).GetComponent<BaseBagItems>());
                    } else {
                        elementsPanel.transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
                break;
            case 2:
                break;

            case 3:
                for (int i = 0; i < elementsPanel.transform.childCount; i++) {
                    if (i >= 4) {
                        objects.Add(elementsPanel.transform.GetChild(i).GetComponent<BaseBagItems>());
                    } else {
                        elementsPanel.transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
                break;

            case 4:
                for (int i = 0; i < elementsPanel.transform.childCount; i++) {
                    if (i >= 4) {
                        objects.Add(elementsPanel.transform.GetChild(i).GetComponent<BaseBagItems>());
                    } else {
                        elementsPanel.transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
                break;


            case 5:
                for (int i = 0; i < elementsPanel.transform.childCount; i++) {
                    if (i <= 6) {
                        objects.Add(elementsPanel.transform.GetChild(i).GetComponent<BaseBagItems>());
                    } else {
                        elementsPanel.transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
                break;

            case 6:
                break;

        }
    }
}
