/*
 * Base class for objects the player can walk up to and use. Entering the 2D trigger makes the
 * object the player's closestItem, scales it up and shows the interaction prompt; leaving the
 * trigger undoes these steps and also closes the item popup. Activate fills the popup with this
 * item's icon and description, and subclasses override these virtual hooks.
 */
using UnityEngine;

public class Interactable : MonoBehaviour {
    public Sprite icon;
    public string description;
    public float interactableScale = 1.1f;

    public string interactionDesc = "Press [Space] to use";
    virtual public void OnTriggerEnter2D(Collider2D collision) {
        if (collision.GetComponent<Player>()) {
            collision.GetComponent<Player>().closestItem = this;
            // Enter multiplies and exit divides by the same factor, so the size returns only when
            // the two calls are paired: 1 becomes 1.1 and then 1 again.
            transform.localScale *= interactableScale;
            FindObjectOfType<PopupManager>().ShowInteraction(this);
        }
    }
	virtual public void OnTriggerExit2D(Collider2D collision) {
		if (collision.GetComponent<Player>()) {
			// The player's item is cleared only if it is still this one, so an item entered since
			// then stays selected.
			if (collision.GetComponent<Player>().closestItem == this) {
				collision.GetComponent<Player>().closestItem = null;
			}
            transform.localScale /= interactableScale;
            FindObjectOfType<PopupManager>().ClosePopup();
            FindObjectOfType<PopupManager>().HideInteraction();
		}
	}
    virtual public void Activate() {
        FindObjectOfType<PopupManager>().ShowItem(this);
    }
}
