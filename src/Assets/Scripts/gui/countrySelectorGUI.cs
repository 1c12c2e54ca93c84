/*
 * Draws a centred two-step picker with IMGUI while selecting is true: continent -1 lists
 * continents, and any other value lists that continent's countries. Picking a country, or
 * cancelling, clears selecting and SendMessages FinishSelectingCountry to the object given to
 * StartSelection. A pick sends the country name and a cancel sends no argument, while Back returns
 * to the continent list.
 */
using System;
using UnityEngine;

//lets the player pick a country from countryInfo's continents, answers the caller with FinishSelectingCountry
[Serializable]
public class countrySelectorGUI : MonoBehaviour {
	public countryInfo info;
	public GUISkin skins;
	public bool selecting;
	public int continent = -1;
	public Vector2 scrollPosition = Vector2.zero;

	GameObject caller;

	public virtual void StartSelection(profileEditorTable tbl, GameObject clr) {
		caller = clr;
		continent = -1;
		selecting = true;
	}

	public virtual void OnGUI() {
		if (!selecting) {
			return;
		}
		GUI.skin = skins;
		// A 1280-wide screen gives w 640 and x 320.
		float w = Screen.width / 2;
		float x = Screen.width / 2 - w / 2;
		GUI.Box(new Rect(x - 20, 0, w + 40, Screen.height), continent < 0 ? "Choose continent" : info.earth.continent[continent].name);
		int count = continent < 0 ? info.earth.continent.Count : info.earth.continent[continent].country.Count;
		scrollPosition = GUI.BeginScrollView(new Rect(x, 40, w, Screen.height - 140), scrollPosition, new Rect(0, 0, w - 20, 45 * count));
		for (int i = 0; i < count; i++) {
			if (continent < 0) {
				if (GUI.Button(new Rect(0, 45 * i, w - 20, 40), info.earth.continent[i].name)) {
					continent = i;
					// Stop drawing once the level changes, since count and the loop's list belong
					// to the old level.
					break;
				}
			} else {
				string co = info.earth.continent[continent].country[i].name;
				if (GUI.Button(new Rect(0, 45 * i, w - 20, 40), co)) {
					selecting = false;
					caller.SendMessage("FinishSelectingCountry", co);
					break;
				}
			}
		}
		GUI.EndScrollView();
		if (GUI.Button(new Rect(x, Screen.height - 90, w, 40), continent < 0 ? "Cancel" : "Back")) {
			if (continent < 0) {
				selecting = false;
				caller.SendMessage("FinishSelectingCountry");
			} else {
				continent = -1;
			}
		}
	}
}
