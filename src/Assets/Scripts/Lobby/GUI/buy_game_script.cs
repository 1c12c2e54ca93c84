/*
 * An empty component whose Start and Update do nothing.
 */
using UnityEngine;

[System.Serializable]
public class buy_game_script : MonoBehaviour {
	public void Start() {
	}
	
	public void Update() {
	}
}
