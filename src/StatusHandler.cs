using UnityEngine;

/// <summary>
/// Cubie's HP in the colour tile room; it starts full.
/// </summary>
public class StatusHandler : MonoBehaviour {
	public static int currentHP = Area2Puzzle2Manager.totalHP;

	public static void LoseHP(int amount) {
		currentHP -= amount;
	}
}
