// The host's builder of the range's training tasks (not the game's code), called by the "2_SHOOT" builder: the
// task picker with the task assets (each task of Data/tasks applied to a new TaskData, as Unity loads an asset),
// and the monitor's task panel, refreshed through the TargetMonitor on the monitor's camera.
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void Tasks(gamemaster gm)
	{
		// The picker is built on an inactive object.
		TaskPickerMenu picker = Obj("task_picker", null, null, false).AddComponent<TaskPickerMenu>();
		picker.GM = gm;
		picker.skins = new GUISkin();
		using JsonDocument tasks = JsonDocument.Parse(Resources.Load<TextAsset>("Data/tasks").text);
		// ToArray runs the query before the using block disposes the document the elements read
		// from. FromJsonOverwrite sets only the fields the JSON names; the others keep TaskData's
		// defaults.
		picker.tasks = tasks.RootElement.GetProperty("tasks").EnumerateArray().Select(json =>
		{
			TaskData task = ScriptableObject.CreateInstance<TaskData>();
			JsonUtility.FromJsonOverwrite(json.GetRawText(), task);
			task.name = task.taskName;
			return task;
		}).ToArray();
		gm.taskPickerMenu = picker;

		// the panel's fields are the scene's references to its content: the task's name and text, and the state
		// panels (blank art); the monitor's camera is off until the monitor is shown
		MonitorTaskPanel panel = Add<MonitorTaskPanel>("task_panel", gm.GAME_MONITOR.gameObject);
		GameObject content = Obj("task_panel_content", panel.gameObject, null, false);
		Ref(panel, "panel_Content", content);
		Ref(Add<Text>("task_title", content).gameObject.AddComponent<LocalizeText>(), "translationLocation", "TaskUpdate.TASK");
		Ref(panel, "text_taskName", Add<Text>("task_name", content));
		Ref(panel, "text_taskDescription", Add<Text>("task_description", content));
		Ref(panel, "panel_taskSuccess", Obj("task_success", content));
		Ref(panel, "panel_taskFailed", Obj("task_failed", content));
		Ref(panel, "panel_taskInProgress", Obj("task_in_progress", content));
		// The camera is switched off before TargetMonitor is added, so the new component's Awake
		// waits until the camera is shown.
		gm.monitor_cam.SetActive(false);
		gm.monitor_cam.AddComponent<TargetMonitor>();
	}

	/// <summary>
	/// Sets a non-public instance field by name. A misspelt or public name makes GetField return
	/// null, and then SetValue throws.
	/// </summary>
	static void Ref(Component c, string field, object value)
	{
		c.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(c, value);
	}
}
