using System;
using System.Collections;
using UnityEngine;

//pellet indicator in the menu room: player pellets and daily pellets from the savefile
[Serializable]
public class PELLETinfo : MonoBehaviour {
	public GameObject indikator;
	public TextMesh pellets_text;
	public TextMesh daily_text;
	public bool debug = true;

	public virtual IEnumerator SetPelletText() {
		base_savefile sf = persistence.instance.savefile;
		pellets_text.text = string.Empty + sf.PLAYER_PELLETS;
		daily_text.text = string.Empty + sf.DAILY_PELLETS;
		Dbg("pellets: " + sf.PLAYER_PELLETS + ", daily: " + sf.DAILY_PELLETS);
		yield break;
	}

	public virtual IEnumerator SetVisible() {
		yield return StartCoroutine(SetPelletText());
		indikator.SetActive(true);
	}

	public virtual IEnumerator SetHidden() {
		indikator.SetActive(false);
		yield break;
	}

	//shown only when the player has a profile to count pellets for
	public virtual IEnumerator CheckShowPelletsINFO() {
		if (persistence.instance.savefile.HAS_SET_PROFILE != 0) {
			yield return StartCoroutine(SetVisible());
		} else {
			yield return StartCoroutine(SetHidden());
		}
	}

	public virtual void Dbg(string msg) { if (debug) { Debug.Log(gameObject.name + ".[PELLETinfo] " + msg); } }
}
