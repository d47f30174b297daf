using UnityEngine;

/// <summary>
/// Empty component with no behaviour in Start or Update.
/// </summary>
public class Movements_2D_platform : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
    }
}
