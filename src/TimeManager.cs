using UnityEngine;

/// <summary>
/// The level's clock: the time left counts down; the time taken is kept for the level's stats.
/// </summary>
public class TimeManager
{
	private float remainingTime;
	private float elapsedTime;

	public TimeManager(float levelTime)
	{
		remainingTime = levelTime;
	}

	// "mm:ss", e.g. 75.4 seconds gives "01:15"
	public static string FormatTime(float time)
	{
		if (time < 0)
			time = 0;
		int seconds = Mathf.FloorToInt(time);
		return (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
	}

	// A negative time formats the time left.
	public string GetFormatedTime(float time)
	{
		return FormatTime(time < 0 ? remainingTime : time);
	}

	public float GetFloatTime()
	{
		return remainingTime;
	}

	public float GetElapsedTime()
	{
		return elapsedTime;
	}

	// Takes the seconds from the time left (a negative amount gives time back), never below 0.
	public void UpdateTime(float seconds)
	{
		if (seconds > 0)
			elapsedTime += Mathf.Min(seconds, remainingTime);
		remainingTime = Mathf.Max(0, remainingTime - seconds);
	}
}
