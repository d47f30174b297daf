using UnityEngine;

public class Mirror_behaviour : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Any key press dismisses the mirror by deactivating this object.
        if (Input.anyKeyDown) {
            gameObject.SetActive(false);
        }
    }
}
