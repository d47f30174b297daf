/*
 * Alarm clock the player silences to start the day's tasks. Awake registers the clock as
 * GameManager's morningRise and plays an alarm on day 5 at task 0, or on a first loading on any
 * day except 4. While the static ringing flag is set, a coroutine spawns a musical note every
 * second, and the trigger prompt only appears during ringing. Holding Space inside the trigger
 * silences the clock once, stops two AudioManager sounds, advances currentTask and activates the
 * next task.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Ring : Interactable {
    public GameObject musicalNote;
    /// <summary>
    /// Static, so every Ring shares one value and it persists across scene loads; IsRinging and
    /// SetRinging read and write it.
    /// </summary>
    static public bool ringing = false;
    bool playing;
    public Task toothTask;
    public static bool alreadyentered;
    void Awake() {
        if (GameManager.instance.currentDay == 5&& GameManager.instance.currentTask==0) {
            GameManager.instance.morningRise = this;
            
            alreadyentered = false;
            AudioManager.instance.Play("Alarm");
        }
        if (GameManager.instance.firstLoading&& GameManager.instance.currentDay!= 4) {
            alreadyentered = false;
            GameManager.instance.morningRise = this;
            if(GameManager.instance.currentDay == 1) { 
                AudioManager.instance.Play("Alarm2");
            } else {
                AudioManager.instance.Play("Alarm");
            }
        }
    }
    void Update() {
        // playing stops a second spawn chain from starting while one is already running.
        if (ringing && !playing) {
            StartCoroutine(SpawnMusic());
            playing = true;
        }
    }
    public bool IsRinging() {
        return ringing;
    }
    public void SetRinging(bool ring) {
        ringing = ring;
    }
    /// <summary>
    /// Each run waits one second, spawns a note, then either chains another run or clears playing.
    /// A note still spawns if ringing turned false during the wait.
    /// </summary>
    IEnumerator SpawnMusic() {
        yield return new WaitForSeconds(1f);
        Instantiate(musicalNote,transform.position, Quaternion.identity);
        if (ringing) {
            StartCoroutine(SpawnMusic());
        } else {
            playing = false;
        }
    }

    /// <summary>
    /// Unlike the base class, it does not check for a Player component or set closestItem.
    /// </summary>
    public override void OnTriggerEnter2D(Collider2D collision) {
        if (ringing) {
            transform.localScale *= interactableScale;
            FindObjectOfType<PopupManager>().ShowInteraction(this);
        }
    }

    public override void OnTriggerExit2D(Collider2D collision) {
        if (ringing) {
            base.OnTriggerExit2D(collision);
        }
    }
    /// <summary>
    /// Checks the "Player" tag instead of the component. GetKey fires while Space is held, and the
    /// static alreadyentered lets the silencing run only once.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision) {
        if (collision.gameObject.tag == "Player") {
            Debug.Log("asd");
            if (Input.GetKey(KeyCode.Space)) {
                Debug.Log("aqqqqsd");
                if (!alreadyentered) {
                    FindObjectOfType<PopupManager>().HideInteraction();
                    transform.localScale /= interactableScale;
                    ringing = false;
                    // Stops the sources at indices 0 and 1 of AudioManager.sounds.
                    AudioManager.instance.sounds[0].source.Stop();
                    AudioManager.instance.sounds[1].source.Stop();
                    GameManager.instance.currentTask++;

                    if (GameManager.instance.currentDay != 5) {
                        // toothTask is activated on most days; on day 5 it is taskList[1] of the
                        // TaskManager instead.
                        toothTask.isTaskActive = true;
                    } else {
                        FindObjectOfType<TaskManager>().taskList[1].isTaskActive = true;
                    }
                    alreadyentered = true;
                }
            }
        }
    }
    /// <summary>
    /// Empty override, so activating the clock never opens the item popup.
    /// </summary>
    public override void Activate() {
    }
}
