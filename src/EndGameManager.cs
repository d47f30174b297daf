/*
 * Fades a sprite from black to newColor when the scene opens and gives the player control after
 * about six seconds. EndGame reverses this: it fades to black and loads the FineBastaCosi scene
 * three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndGameManager : MonoBehaviour
{
    private bool startLerp;
    private SpriteRenderer spriteRenderer;
    public Color newColor;
    // Start is called before the first frame update
    void Start()
    {
        AudioManager.instance.Play("toc");
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.color = Color.black;
        StartCoroutine("fade");
    }

    // Update is called once per frame
    void Update()
    {
        if(startLerp == true) {
            // The lerp only approaches the target, so the coroutines snap the colour into place
            // after three seconds.
            spriteRenderer.color = Color.Lerp(spriteRenderer.color, newColor, Time.deltaTime * 0.5f);
        }
    }

    IEnumerator fade()
    {
        yield return new WaitForSeconds(3);
        startLerp = true;
        StartCoroutine("SetColor");
    }

    IEnumerator SetColor()
    {
        yield return new WaitForSeconds(3);
        spriteRenderer.color = newColor;
        GameManager.instance.player.isInputEnable = true;
    }

    /// <summary>
    /// Once this is called, any fade still running heads toward black instead.
    /// </summary>
    public void EndGame()
    {
        startLerp = true;
        newColor = Color.black;
        StartCoroutine("EndGameFinal");
    }

    IEnumerator EndGameFinal()
    {
        yield return new WaitForSeconds(3);
        spriteRenderer.color = newColor;

        SceneManager.LoadScene("FineBastaCosi");
    }
}
