using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A task in the house: once active, using it opens its own scene.
/// </summary>
public class Task : Interactable
{
    public bool isTaskActive;
    public string taskScene;
    [Tooltip("Moves the time of day on when the task starts")]
    public bool changeDayTime;

    /// <summary>
    /// Saves where the player stands, moves the task count (and the time of day, if set) on and
    /// loads the task's scene. A task that is not active behaves like any item.
    /// </summary>
    public override void Activate()
    {
        if (!isTaskActive) {
            base.Activate();
            return;
        }
        GameManager.instance.currentScene = SceneManager.GetActiveScene().name;
        GameManager.instance.playerPosition = GameManager.instance.player.transform.position;
        GameManager.instance.currentTask++;
        if (changeDayTime) {
            GameManager.instance.dayTime++;
        }
        SceneManager.LoadScene(taskScene);
    }
}
