using System;

/// <summary>
/// Values that the endless drive shares with its speed meter.
/// </summary>
[Serializable]
public class GameConstants
{
	public static float LifeBarWidth;

	public static int DistanceCovered;

	public static bool GameOver;

	public static float PlayerCarSpeed;
}
