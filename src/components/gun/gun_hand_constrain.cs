/*
 * Each frame, in edit mode as well, copies the gun's world position and rotation from the hand
 * when doConstraint is set, or from the rest point otherwise.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class gun_hand_constrain : MonoBehaviour {
	
	public Transform GUN;
	public Transform HAND;
	public Transform POSITION;
	public bool doConstraint = true;
	
	public virtual void Update () {
		if(doConstraint){
			TrackHandPosition();
		} else {
			TrackRestPosition();	
		}
	}
	
	public virtual void TrackHandPosition(){
		GUN.transform.position = HAND.transform.position;
		GUN.transform.rotation = HAND.transform.rotation;
	}
	
	public virtual void TrackRestPosition(){
		GUN.transform.position = POSITION.transform.position;
		GUN.transform.rotation = POSITION.transform.rotation;
	}
}
