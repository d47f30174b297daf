/*
 * Ladder-side trigger that marks the player as near the ladder, but only while GameManager allows
 * ladder interaction, and shows the prompt unless the player is already climbing. Leaving clears
 * the flag and hides the prompt. Unlike the base class, it neither scales itself nor sets
 * closestItem.
 */
using UnityEngine;

public class NearLadder : Interactable
{
    public override void OnTriggerEnter2D(Collider2D collision) {
        Debug.Log("OnTop");

        if (collision.gameObject.GetComponent<Player>() && GameManager.instance.isLadderInteractable) {
            collision.gameObject.GetComponent<Player>().nearLadder = true;
            if(!(collision.gameObject.GetComponent<Player>().onLadder))
                FindObjectOfType<PopupManager>().ShowInteraction(this);
        }
    }

    public override void OnTriggerExit2D(Collider2D collision) {
        if (collision.gameObject.GetComponent<Player>()) {
            collision.gameObject.GetComponent<Player>().nearLadder = false;
            FindObjectOfType<PopupManager>().HideInteraction();
        }
    }
}
