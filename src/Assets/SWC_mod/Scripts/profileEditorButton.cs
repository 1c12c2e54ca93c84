/*
 * A click on this collider sends the message named in function_to_call to the profileEditorTable's
 * game object, so the name must match a method on one of its components.
 */
using UnityEngine;

[System.Serializable]
public class profileEditorButton : MonoBehaviour {
	
	public 	profileEditorTable			PET;
	public 	string						function_to_call;
	
	// Use this for initialization
	public virtual void  Start (){
		
	}
	
	public virtual void  OnMouseDown (){
		PET.SendMessage (function_to_call);
	}
}
