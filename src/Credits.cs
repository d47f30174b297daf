using UnityEngine;

/// <summary>
/// Swaps to the credits music and shows the panel five seconds after the scene starts.
/// </summary>
public class Credits : MonoBehaviour
{
    public GameObject creditsPanel;
    // Start is called before the first frame update
    void Start()
    {
        // Invoke resolves the method by name, so renaming credits breaks it without a compile
        // error.
        Invoke("credits", 5);
    }

    public void credits()
    {
        AudioManager.instance.StopMusic();
        AudioManager.instance.PlayMusic("credits");
        creditsPanel.gameObject.SetActive(true);
    }

}
