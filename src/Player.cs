using UnityEngine;

/// <summary>
/// The old woman: walks with the horizontal axis, climbs the ladder with the vertical one and uses
/// the closest item with Space.
/// </summary>
public class Player : MonoBehaviour
{
    public bool isInputEnable = true;
    public float horizontal;
    public float walkingSpeed = 3;
    public float climbingSpeed = 2;

    public Interactable closestItem;
    public bool nearLadder;
    public bool onLadder;
    public GameObject ladder;
    public GameObject ladderTopGround;

    private Rigidbody2D body;

    private void Awake()
    {
        GameManager.instance.player = this;
        body = GetComponent<Rigidbody2D>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Vector3.forward means no position was saved, so the scene's own position is kept.
        if (GameManager.instance.playerPosition != Vector3.forward) {
            transform.position = GameManager.instance.playerPosition;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!isInputEnable) {
            return;
        }
        horizontal = Input.GetAxisRaw("Horizontal");
        if (nearLadder && !onLadder && Input.GetKeyDown(KeyCode.UpArrow)) {
            onLadder = true;
            FindObjectOfType<PopupManager>().HideInteraction();
        }
        float vertical = onLadder ? Input.GetAxisRaw("Vertical") * climbingSpeed : 0;
        body.velocity = new Vector2(horizontal * walkingSpeed, vertical);

        if (Input.GetKeyDown(KeyCode.Space) && closestItem != null) {
            closestItem.Activate();
        }
    }

    public void SetInput()
    {
        isInputEnable = true;
        GetComponent<Animator>().speed = 1;
    }

    public bool IsInputEnabled()
    {
        return isInputEnable;
    }
}
