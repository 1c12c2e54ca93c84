/*
 * Lets a scene object carry a reference to a TaskData asset.
 */
using UnityEngine;

public class TaskDataRef : MonoBehaviour {
	public TaskData task;
}
