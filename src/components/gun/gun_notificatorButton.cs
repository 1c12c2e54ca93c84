/*
 * Forwards a click on this collider to the notificator, passing the configured button string.
 */
using UnityEngine;

[System.Serializable]
public class gun_notificatorButton : MonoBehaviour {

	
	public gun_notificator gNotify;
	public string button;
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	
	public virtual void OnMouseDown(){
		gNotify.PressedButton(button);
	}
}
