/*
 * Declares a click handler with an empty body that holds a gamemaster reference, and a
 * serializable record of an object's open and closed position and rotation.
 */
using UnityEngine;


[System.Serializable()]
public class goBackTrigger : MonoBehaviour {
	public gamemaster GM;
	
	public virtual void OnMouseDown() {
	}
}

[System.Serializable()]
public class openelementz {
	public string name;
	public GameObject ob;
	
	public Vector3 open_pos;
	public Quaternion open_rot;
	public Vector3 closed_pos;
	public Quaternion closed_rot;
	
	public bool T;
	public bool R;
	
	public bool nocap;
}
