/*
 * Draws a scrollable IMGUI list of tasks labelled from SWC_LangSet, and hands a picked unlocked
 * task to gamemaster.StartTask after hiding itself. It draws while its GameObject is active, and
 * ShowMainMenu and Hide only switch that.
 */
using UnityEngine;

//the training task menu of the range: lists the tasks, locked or done, and starts the one picked
public class TaskPickerMenu : MonoBehaviour {
	public gamemaster GM;
	public TaskData[] tasks;
	public GUISkin skins;
	public Vector2 scrollPosition = Vector2.zero;

	public virtual void ShowMainMenu() {
		scrollPosition = Vector2.zero;
		gameObject.SetActive(true);
	}

	public virtual void Hide() {
		gameObject.SetActive(false);
	}

	public virtual void PickTask(TaskData task) {
		// A locked task only logs, and the menu stays open.
		if (GM.IsTaskLocked(task)) {
			Debug.Log("task " + task.indexId + " is locked");
			return;
		}
		Hide();
		GM.StartTask(task);
	}

	public virtual string GetTaskLine(TaskData task) {
		string line = (task.indexId + 1) + ". " + SWC_LangSet.instance.Current["TaskUpdate"]["Tasks"][task.indexId]["name"].ToString();
		// Completion is checked first, so a task both done and locked reads as done; indexId 0 is
		// shown as 1.
		if (GM.IsTaskCompleted(task)) {
			line += " (done)";
		} else if (GM.IsTaskLocked(task)) {
			line += " (locked)";
		}
		return line;
	}

	public virtual void OnGUI() {
		GUI.skin = skins;
		float w = Screen.width / 2;
		float x = Screen.width / 2 - w / 2;
		GUI.Box(new Rect(x - 20, 0, w + 40, Screen.height), SWC_LangSet.instance.Current["TaskUpdate"]["TASK"].ToString());
		// Content height is 45 per task: a 40-high button plus a 5 gap.
		scrollPosition = GUI.BeginScrollView(new Rect(x, 40, w, Screen.height - 140), scrollPosition, new Rect(0, 0, w - 20, 45 * tasks.Length));
		for (int i = 0; i < tasks.Length; i++) {
			if (GUI.Button(new Rect(0, 45 * i, w - 20, 40), GetTaskLine(tasks[i]))) {
				PickTask(tasks[i]);
			}
		}
		GUI.EndScrollView();
		if (GUI.Button(new Rect(x, Screen.height - 90, w, 40), SWC_LangSet.instance.GetTranslationById("MENU.common words.2"))) {
			Hide();
		}
	}
}
