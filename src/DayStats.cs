/// <summary>
/// Per-day record kept by GameManager; it holds nothing yet.
/// </summary>
[System.Serializable]
public class DayStats
{
}
