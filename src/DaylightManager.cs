/*
 * Tints a sprite toward the light colour for the current part of the day. When dayTime is past
 * morning, the day has not ended and it is not day 4, it also moves the main camera up to a sky
 * point during the change and back again afterwards. Start chooses the target from
 * GameManager.dayTime and begins from GameManager.lastColor, so the tint carries over between
 * scenes. SetFinalColor starts each change and a timed coroutine finishes it. The camera's return
 * then restores input, queues messages for the day and marks the end of the day at dayTime 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DaylightManager : MonoBehaviour
{

    public Color morningLight;
    public Color afternoonLight;
    public Color nightLight;

    private SpriteRenderer spriteRenderer;

    public bool hasTimeChanged;
    public Color finalColor;

    public GameObject skyPoint;
    public float cameraSpeed;

    private bool goBack;

    public float startLerpColorSpeed = 0.4f;
    /// <summary>
    /// This is the Color.Lerp factor per second; passing 0 to SetFinalColor selects
    /// startLerpColorSpeed.
    /// </summary>
    private float lerpColorSpeed = 1;

    public float lerpTime = 4f;
    private bool goingUp = true;

    private Vector3 startCamPos;


    // Start is called before the first frame update
    void Start()
    {
        GameManager.instance.daylightManager = this;
        spriteRenderer = GetComponent<SpriteRenderer>();
        startCamPos = Camera.main.transform.position;
        spriteRenderer.color = GameManager.instance.lastColor;

        Debug.Log("daytime2: " + GameManager.instance.dayTime);
        switch(GameManager.instance.dayTime) {
            case 0:
                SetFinalColor(morningLight);
                break;

            case 1:
                SetFinalColor(afternoonLight);
                break;

            case 2:
                SetFinalColor(nightLight);
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        LerpToColor();
    }

    void LerpToColor()
    {
        // Nothing changes while messages are queued. Color.Lerp with a deltaTime factor only
        // approaches its target, so the colours stay unequal until SetColor snaps the colour into
        // place.
        if (spriteRenderer.color != finalColor && GameManager.instance.messages.Count <= 0) {

            //Time increment
            if (GameManager.instance.dayTime > 0 && GameManager.instance.endOfTheDay == false && GameManager.instance.currentDay != 4 ) {

                GameManager.instance.player.isInputEnable = false;
                GameManager.instance.player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                // cameraSpeed is a fraction applied once per frame, so how fast the camera moves
                // depends on the frame rate.
                Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, skyPoint.transform.position, cameraSpeed);
                Debug.Log("cam pos: " + Camera.main.transform.position);
                // After the snap the distance stays under 0.1 on every frame, so the colour stops
                // blending here and SetColor finishes it.
                if (Mathf.Abs(Vector3.Distance(Camera.main.transform.position, skyPoint.transform.position)) < 0.1f) {
                    goingUp = false;
                    Camera.main.transform.position = skyPoint.transform.position;

                } else {
                    Debug.Log("lerp color");
                    spriteRenderer.color = Color.Lerp(spriteRenderer.color, finalColor, Time.deltaTime * lerpColorSpeed);
                }

            } else {

                Debug.Log("lerp color");
                spriteRenderer.color = Color.Lerp(spriteRenderer.color, finalColor, Time.deltaTime * lerpColorSpeed);
            }

        } else if(goBack == true && GameManager.instance.dayTime > 0 && GameManager.instance.endOfTheDay == false && GameManager.instance.currentDay != 4) {
            // This runs once the colour has reached its target and SetColor has set goBack, and
            // the same conditions as the upward move must still hold.
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, startCamPos, cameraSpeed);

            if (Mathf.Abs(Vector3.Distance(Camera.main.transform.position, startCamPos)) < 0.1f) {
                Camera.main.transform.position = startCamPos;
                GameManager.instance.player.isInputEnable = true;
                goBack = false;
                if(GameManager.instance.currentDay == 0 && GameManager.instance.currentTask == 4) {
                    GameManager.instance.AddMessage(MessagesPanel.ProcessMessage("A4"));
                    GameManager.instance.StopPlayer();
                }

                else if(GameManager.instance.currentDay == 1) {
                    if(GameManager.instance.currentTask == 4) {
                        GameManager.instance.AddMessage(MessagesPanel.ProcessMessage("B2"));
                    } else if(GameManager.instance.currentTask == 5) {
                        GameManager.instance.AddMessage(MessagesPanel.ProcessMessage("B3"));
                    }
                }


                // The end of the day is marked only after the night colour is finished and the
                // camera is back in place.
                if(GameManager.instance.dayTime == 2) {
                    GameManager.instance.endOfTheDay = true;
                }
            }
        }
    }

    IEnumerator SetColor()
    {
        // Each SetFinalColor call starts its own timer, and when it fires it snaps to whatever
        // finalColor holds at that moment.
        yield return new WaitForSeconds(lerpTime);
        spriteRenderer.color = finalColor;
        goBack = true;
    }

    public void SetFinalColor(Color color,float lerpSpeed = 0,  bool saveColor = true)
    {
        finalColor = color;
        if (lerpSpeed == 0) {
            lerpColorSpeed = startLerpColorSpeed;

        } else {
            lerpColorSpeed = lerpSpeed;
        }


        if (saveColor) {
            GameManager.instance.lastColor = color;
        }
        StartCoroutine("SetColor");
    }
   

}
