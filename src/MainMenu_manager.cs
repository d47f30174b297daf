using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class MainMenu_manager : MonoBehaviour
{
    public Sprite startGame;
    public GameObject panel;

    private bool startGameShown;
    // Start is called before the first frame update
    void Start()
    {
        AudioManager.instance.PlayMusic("menu");
    }

    // Update is called once per frame
    void Update()
    {
        // startGameShown is checked before anyKeyDown sets it, so the first key press only swaps the
        // panel sprite. Return or Escape act from the next press on.
        if (startGameShown)
        {
            if (Input.GetKeyDown(KeyCode.Return))
                LoadScene(1);
            if (Input.GetKeyDown(KeyCode.Escape))
                Application.Quit();
        }

        if (Input.anyKeyDown)
        {
            panel.GetComponent<Image>().sprite = startGame;
            startGameShown = true;
        }

    }

    /// <summary>
    /// Plays the click and stops menu music, then loads by build index.
    /// </summary>
    public void LoadScene(int scene)
    {
        AudioManager.instance.Play("click");
        AudioManager.instance.StopMusic();
        SceneManager.LoadScene(scene);
    }
}
