using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Base of every task scene's script.
/// </summary>
public class TaskHandler : MonoBehaviour
{
    /// <summary>
    /// Goes back to the house scene the task was started from; Player puts the player back where it stood.
    /// </summary>
    public void TaskEnd()
    {
        SceneManager.LoadScene(GameManager.instance.currentScene);
    }
}
