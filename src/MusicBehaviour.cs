/*
 * Moves a floating musical note toward a target and destroys it once the note is close enough.
 * Start picks a random first target on a diagonal and a random bob phase. While followPlayer is
 * set and a player exists, the player's position becomes the target each frame. The sine bob is
 * applied after the smoothed move and removed the next frame by restoring lastPosition, so it does
 * not build up into the path.
 */
using UnityEngine;

public class MusicBehaviour : MonoBehaviour
{
    public Vector3 targetPosition;
    Vector3 lastPosition;
    public float floatingSpeed = 1;
    float rngAngle;
    public float movingSpeed = 1;
    public bool followPlayer = true;
    public float destroyDistance = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        // The sign of a random value gives plus or minus 1, so the target is offset by (d, d) with
        // d between 1 and 2, either up-right or down-left.
        targetPosition = transform.localPosition + Mathf.Sign(Random.Range(-1f, 1f)) * (Vector3.up+ Vector3.right) * Random.Range(1f, 2f);
        lastPosition = transform.localPosition;
        rngAngle = Random.Range(0f,2*Mathf.PI);
    }

    // Update is called once per frame
    void Update()
    {
        if (Vector3.Distance(transform.position,targetPosition) < destroyDistance) {
            Destroy(gameObject);
        } else if (GameManager.instance.player && followPlayer) {
            targetPosition = GameManager.instance.player.transform.position;
        }
        // Removes last frame's bob before the Lerp, which moves a fraction movingSpeed times
        // deltaTime of the remaining distance.
        transform.localPosition = lastPosition;
        transform.position = Vector3.Lerp(transform.position, targetPosition,movingSpeed*Time.deltaTime);
        lastPosition = transform.localPosition;
        
        transform.localPosition += Vector3.up * Mathf.Sin(Time.time * floatingSpeed + rngAngle);
    }
}
