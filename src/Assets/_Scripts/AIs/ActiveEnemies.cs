using UnityEngine;

// The count of enemies alive in the battle under way; the spawners share it.
public static class ActiveEnemies
{
	/// <summary>
	/// A static field survives scene loads, so it keeps its count until code resets it.
	/// </summary>
	public static int count = 0;
}
