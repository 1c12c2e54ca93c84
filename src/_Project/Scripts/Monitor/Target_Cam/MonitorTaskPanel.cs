/*
 * Shows the current task's name, description and outcome while a TargetMonitor is enabled. Awake
 * subscribes to TargetMonitor's static Enabled and Disabled events: Enabled refreshes the panel
 * and Disabled hides it. OnDestroy removes both handlers, so the static events do not keep calling
 * a destroyed panel.
 */
using UnityEngine;
using UnityEngine.UI;


public class MonitorTaskPanel : MonoBehaviour {

	[SerializeField] GameObject panel_Content;

	[SerializeField] Text text_taskName;
	[SerializeField] Text text_taskDescription;
	[SerializeField] GameObject panel_taskSuccess;
	[SerializeField] GameObject panel_taskFailed;
	[SerializeField] GameObject panel_taskInProgress;


	void Awake () {
		TargetMonitor.Enabled += RefreshMonitorTaskData;
		TargetMonitor.Disabled += Hide;
	}

	void OnDestroy () {
		TargetMonitor.Enabled -= RefreshMonitorTaskData;
		TargetMonitor.Disabled -= Hide;
	}


	void Hide () {
		panel_Content.SetActive(false);
	}

	
	public void RefreshMonitorTaskData () {
		// With no current task, the content is hidden and the method returns before touching any
		// text.
		panel_Content.SetActive(gamemaster.instance.CurrentTask != null);

		TaskData task = gamemaster.instance.CurrentTask;
		if (task == null) {
			return;
		}

		try {
			// Localized text is looked up by task.indexId; any failure in the lookup falls back to
			// the asset's own name and description.
			var content = SWC_LangSet.instance.Current["TaskUpdate"]["Tasks"][task.indexId];
			text_taskName.text = content["name"].ToString();
			text_taskDescription.text = content["text"].ToString();
		} catch {
			text_taskName.text = task.name;
			text_taskDescription.text = task.description;
		}
		

		bool success = gamemaster.instance.IsCurrentTaskOverAndSuccess();
		bool failed = gamemaster.instance.IsCurrentTaskOverAndFailed();
		panel_taskSuccess.SetActive(success);
		panel_taskFailed.SetActive(failed);
		// The in-progress panel shows only when the task has neither succeeded nor failed.
		panel_taskInProgress.SetActive(!success && !failed);
	}
}
