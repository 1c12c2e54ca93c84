using UnityEngine;

//the book: shows the detail page of world rankings ("rank") or federations ("savez")
[System.Serializable]
public class biljeznica : MonoBehaviour {
	public GameObject rank_page;
	public GameObject savez_page;
	public string shown;

	public virtual void ShowDetailed(string which) {
		shown = which;
		rank_page.SetActive(which == "rank");
		savez_page.SetActive(which == "savez");
		Debug.Log(gameObject.name + ".[biljeznica] showing detail: " + which);
	}
}
