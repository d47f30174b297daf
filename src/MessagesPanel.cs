/*
 * Registers this panel with the GameManager at Start, asks it to process messages, and hides the
 * panel when the message list is empty. ProcessMessage maps short message codes to the
 * inner-monologue text shown to the player, and returns an empty string for any code it does not
 * know.
 */
using UnityEngine;

public class MessagesPanel : MonoBehaviour {
    void Awake() {

    }
    // Start is called before the first frame update
    void Start() {
        // Assigned before MessageProcessing is called, so the panel reference is already set
        // during that call.
        GameManager.instance.messagesPanel = gameObject;

        GameManager.instance.MessageProcessing();
        // Only a count of zero or less hides the panel; a list with any messages leaves it shown.
        if (GameManager.instance.messages.Count <= 0) {
            gameObject.SetActive(false);
            
        }
    }

    public static string ProcessMessage(string str) {
        
        // Matching is exact and case-sensitive, so "a1" falls through to the default and gives an
        // empty string.
        switch (str) {
            case "A1":
                return "...Get up, Susan.";
            case "A2":
                return "...Why am i washing my teeth before breakfast?";
            case "A3":
                return "I hope Margaret is okay. I’ll call her after work.";
            case "A4":
                return "Phew, home at last.";
            case "A5":
                return "The plants! Almost forgot to water them.";
            case "A6":
                return "... It feels like yesterday. My dear Sunflower.";
            case "B1":
                return "Out of milk? I thought I bought it yesterday…";
            case "B2":
                return "...Where’s my purse ?";
            case "B3":
                return "That’s odd...well, I must be tired.";
            case "C1":
                return "Did I just wash my teeth twice…?";
            case "D1":
                return "Where am I?";
            case "D2":
                return "Margaret? Is that you? You look tired... How’s the baby?";
           case "D3":
                return "Here are my keys… Time to go.";
           case "E1":
                return "I’m hungry";
            
            default: 
                return string.Empty;
        }
    }
}
