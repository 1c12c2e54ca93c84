/*
 * Plain serializable pair of minute and second counts, with no range checks.
 */
using UnityEngine;

[System.Serializable]
public class match_timer {
	public int minute;
	public int second;
}
