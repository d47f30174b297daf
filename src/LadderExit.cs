/*
 * Trigger at the top of the ladder. When the player enters, it clears the near-ladder and
 * on-ladder flags, hides the ladder and enables the top ground.
 */
using UnityEngine;

public class LadderExit : MonoBehaviour {

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.GetComponent<Player>()) {
            collision.GetComponent<Player>().nearLadder = false;
            collision.GetComponent<Player>().onLadder = false;
            collision.GetComponent<Player>().ladder.SetActive(false);
            collision.GetComponent<Player>().ladderTopGround.SetActive(true);
        }
    }
}
