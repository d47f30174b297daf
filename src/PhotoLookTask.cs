/*
 * Shows a photo tinted by day. The first Space hides the photo and reveals retro, and the next
 * Space starts a new day and loads the next level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PhotoLookTask : TaskHandler
{
    public GameObject photo;
    public GameObject retro;
    public Color Scene3Color;
    public Color Scene4Color;
    private void Start() {
        // Only days 2 and 3 change the tint; any other day keeps the Image's own colour.
        switch (GameManager.instance.currentDay) {
            case 2:
                photo.GetComponent<Image>().color = Scene3Color;
                break;
            case 3:
                photo.GetComponent<Image>().color = Scene4Color;
                break;
        }
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (photo.activeSelf == true)
            {
                photo.SetActive(false);
                retro.SetActive(true);
            }
            else
            {
                
                GameManager.instance.NewDay();
                // NewDay runs before the pre-increment, and the scene name uses the new value:
                // currentDay 2 loads "Level3" and leaves currentDay at 3.
                SceneManager.LoadScene("Level" + (++GameManager.instance.currentDay));
            }
        }
    }
}
