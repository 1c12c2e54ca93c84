/*
 * Points the tuner's direction arrow by setting its local rotation to one of the first four stored
 * directions. Start selects direction 0, and any other index is ignored.
 */
using UnityEngine;

[System.Serializable]
public class gun_opticDirections : MonoBehaviour {
	
	
	public Transform arrow;
	

	public Quaternion[] directions;
	
	public SpriteRenderer sprit;

	// Use this for initialization
	public virtual void Start () {
		SetArrowPointer(0);
	}
	
	public virtual void SetTransforms(){
	}
	
	public virtual void SetArrowPointer(int cs){
		if(cs == 0){
			arrow.localRotation = directions[0];
		} else if(cs == 1){
			arrow.localRotation = directions[1];
		} else if(cs == 2){
			arrow.localRotation = directions[2];
		} else if(cs == 3){
			arrow.localRotation = directions[3];
		}
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
	}
}
