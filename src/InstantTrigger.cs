/*
 * When the player enters while input is off and readyToHangOut is still false, the light flashes
 * to white, and four seconds later the afternoon light and player input come back.
 */
using UnityEngine;

public class InstantTrigger : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player" && GameManager.instance.readyToHangOut == false && GameManager.instance.player.IsInputEnabled() == false) {
            // Passing false for saveColor keeps white out of GameManager.lastColor, so the next
            // scene does not start out white.
            GameManager.instance.daylightManager.SetFinalColor(Color.white, 3f, false);
            Invoke("GetBackLight", 4);
            GameManager.instance.player.horizontal = 0;
            GameManager.instance.player.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        }
    }

    void GetBackLight()
    {
        GameManager.instance.daylightManager.SetFinalColor(GameManager.instance.daylightManager.afternoonLight, 2, true);
        GameManager.instance.player.SetInput();
    }
}
