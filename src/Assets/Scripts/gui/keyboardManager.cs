/*
 * Shows a name text field with IMGUI while upisivanje is true; OK passes the text to
 * PET.CheckNameInput and deactivates this GameObject.
 */
using System;
using UnityEngine;

//on-screen keyboard for the player name, answers the profile table with CheckNameInput
[Serializable]
public class keyboardManager : MonoBehaviour {
	public profileEditorTable PET;
	public GUISkin skins;
	public string upisano = string.Empty;
	public bool upisivanje;

	public virtual void SetForNameInput(string current) {
		upisano = current;
		upisivanje = true;
	}

	public virtual void OnGUI() {
		if (!upisivanje) {
			return;
		}
		GUI.skin = skins;
		float w = Screen.width / 2;
		float x = Screen.width / 2 - w / 2;
		GUI.Box(new Rect(x - 20, 50, w + 40, 200), "Player name");
		upisano = GUI.TextField(new Rect(x, 100, w, 40), upisano);
		if (GUI.Button(new Rect(x, 160, w, 40), "OK")) {
			upisivanje = false;
			PET.CheckNameInput(upisano);
			// After this, OnGUI stops running, so a caller must reactivate the object as well as
			// call SetForNameInput.
			gameObject.SetActive(false);
		}
	}
}
