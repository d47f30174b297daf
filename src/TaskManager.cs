using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The day's tasks in order, indexed by GameManager.currentTask.
/// </summary>
public class TaskManager : MonoBehaviour
{
    public List<Task> taskList;

    // Start is called before the first frame update
    void Start()
    {
        // Opens the task still to do whenever the house loads.
        taskList[GameManager.instance.currentTask].isTaskActive = true;
    }
}
