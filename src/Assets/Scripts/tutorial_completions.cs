/*
 * Four flags marking which first-time tutorial steps are finished.
 */
using UnityEngine;

[System.Serializable]
public class tutorial_completions {
	public bool first_time_reloaded;
	public bool first_time_shooting;
	public bool first_shot_made;
	public bool first_time_setup;
}
