using UnityEngine;

//the character's sounds: the exhale as the rifle is raised (gamemaster sends PLAY_izdah)
[System.Serializable]
public class likZvuk : MonoBehaviour {
	public AudioSource izdah;

	public virtual void PLAY_izdah() {
		Debug.Log("character exhales");
		izdah.Play();
	}
}
