using UnityEngine;

/// <summary>
/// Percent-of-screen helpers for the GUI layouts, and the flip between input coordinates (y up from
/// the bottom) and GUI coordinates (y down from the top).
/// </summary>
public class GUIUtil
{
	// p % of the screen width, e.g. 10 on a 1000 px wide screen gives 100.
	public static float getWPercent(float p)
	{
		return getPercent(Screen.width, p);
	}

	// p % of the screen height, e.g. 30 on a 600 px high screen gives 180.
	public static float getHPercent(float p)
	{
		return getPercent(Screen.height, p);
	}

	public static float getPercent(float value, float p)
	{
		return value * p / 100f;
	}

	public static float invertY(float y)
	{
		return Screen.height - y;
	}

	public static Vector2 invertCoords(Vector2 point)
	{
		return new Vector2(point.x, invertY(point.y));
	}
}
