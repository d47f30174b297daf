/*
 * The first collider to enter this trigger fades fadePanel's sprite to black, easing toward it
 * every frame and snapping to black after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HouseFadeTrigger : MonoBehaviour
{
    private bool triggered;
    private SpriteRenderer spriteRenderer;
    public GameObject fadePanel;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(triggered == true) {
            fadePanel.GetComponent<SpriteRenderer>().color = Color.Lerp(fadePanel.GetComponent<SpriteRenderer>().color, Color.black, Time.deltaTime * 0.5f);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The flag lets the fade start only once; there is no tag check, so any collider starts
        // it.
        if(triggered == false) {
            triggered = true;
            StartCoroutine("SetColor");
        }
        
    }

    IEnumerator SetColor()
    {
        yield return new WaitForSeconds(3);
        fadePanel.GetComponent<SpriteRenderer>().color = Color.black;
    }
}
