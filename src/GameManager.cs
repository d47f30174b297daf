/*
 * Holds game state that lasts across scene loads: the day and task counters, the time of day, the
 * saved light colour and a queue of on-screen messages. Update shows queued messages one at a time
 * on messagesPanel and keeps the player still until Space has cleared them all. MessageProcessing
 * queues a message chosen by the day and task. NewDay resets the per-day fields so that the next
 * scene load runs the morning setup.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
   
    public List<DayStats> daysStats;

    public Player player;

    public bool readyToHangOut;
    public int currentDay;
    public string currentScene;
    public int currentTask;
    public int dayTime;
    public Vector3 playerPosition;
    public Ring morningRise;
    public bool isLadderInteractable;

    public DaylightManager daylightManager;

    public Color lastColor;
    public GameObject messagesPanel;

    public List<string> messages;

    public bool firstLoading;
    public bool endOfTheDay;

    /// <summary>
    /// Only the instance that is kept creates daysStats and the messages list; a duplicate from a
    /// scene reload is destroyed before it gets that far.
    /// </summary>
    private void Awake()
    {
        lastColor = Color.black;

        if(instance == null) {
            instance = this;
            instance.daysStats = new List<DayStats>();
            playerPosition = Vector3.forward;
            Debug.Log("creo gameManager");
            firstLoading = true;

            DontDestroyOnLoad(this);
        } else {
            Destroy(gameObject);
            return;
        }
        messages = new List<string>();
    }

    public void NewDay()
    {
        instance.firstLoading = true;
        instance.playerPosition = Vector3.forward;
        instance.currentTask = 0;

    }


    void Update()
    {
        // With two messages queued, the first frame shows the first one and stops the player.
        // Space removes it and blanks the text, and the next frame shows the second. Space again
        // empties the queue, hides the panel and gives input back.
        if ((messagesPanel != null && messages.Count > 0)) {
            if (messagesPanel.activeSelf == false) {
                messagesPanel.SetActive(true);
            }
            // An empty text field is the sign that the first message in the queue is not on screen
            // yet, so the panel's text must start out blank.
            if (messagesPanel.GetComponentInChildren<TextMeshProUGUI>().text.Length <= 0) {
                messagesPanel.GetComponentInChildren<TextMeshProUGUI>().text = messages[0];
                StopPlayer();
            }

            if (Input.GetKeyDown(KeyCode.Space) && messagesPanel.GetComponentInChildren<TextMeshProUGUI>().text.Length > 0) {
                messages.RemoveAt(0);
                messagesPanel.GetComponentInChildren<TextMeshProUGUI>().text = "";
                if (messages.Count <= 0 && messagesPanel.activeSelf == true) {
                    messagesPanel.SetActive(false);
                    player.isInputEnable = true;
                }
            }

        }
    }

    public void AddMessage(string str)
    {
        messages.Add(str);
    }

    /// <summary>
    /// Setting the Animator speed to zero freezes the current animation frame as well as the
    /// movement; nothing happens when no player is set.
    /// </summary>
    public void StopPlayer()
    {
        Debug.Log("STOPPO PLAYER");
        if (player != null) {
            player.isInputEnable = false;
            player.transform.gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            player.horizontal = 0;
            player.transform.gameObject.GetComponent<Animator>().speed = 0;
        }

    }

    /// <summary>
    /// Days 5 and 6, and any other day not listed, queue nothing; only the day 3 case also stops
    /// the player here.
    /// </summary>
    public void MessageProcessing()
    {
        switch (instance.currentDay) {
            case 0:
                if (instance.currentTask == 2) {
                    instance.AddMessage(MessagesPanel.ProcessMessage("A2"));
                } else if (instance.currentTask == 6) {
                    instance.AddMessage(MessagesPanel.ProcessMessage("A5"));
                } else if(instance.currentTask == 8) {
                    instance.AddMessage(MessagesPanel.ProcessMessage("A6"));
                }
                break;

            case 1:
                if (instance.currentTask == 3) {
                    instance.AddMessage(MessagesPanel.ProcessMessage("B1"));
                }
                break;

            case 2:
                if(instance.currentTask == 2) {
                    instance.AddMessage(MessagesPanel.ProcessMessage("C1"));
                }
                break;

            case 3:
                if (instance.currentTask == 4) {
                    instance.AddMessage(MessagesPanel.ProcessMessage("D3"));
                    instance.StopPlayer();
                }
                break;

            case 4:
                if (instance.currentTask == 1) {
                    instance.AddMessage(MessagesPanel.ProcessMessage("E1"));
                }

                break;



            case 5:
                break;

            case 6:
                break;

        }
    }
}
