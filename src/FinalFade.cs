using UnityEngine;

/// <summary>
/// Ends the game on the first trigger entry by anything.
/// </summary>
public class FinalFade : MonoBehaviour
{
    private bool triggered;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(triggered == false) {
            triggered = true;

            // Needs an EndGameManager in the scene, otherwise this throws.
            FindObjectOfType< EndGameManager>().EndGame();
        }
        
    }
}
