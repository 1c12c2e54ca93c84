using UnityEngine;

[System.Serializable]
public class menuNotification_suit : MonoBehaviour {
//this is the base class for GUI items on menu supposed to close and open when UI change hapens
	
	public 	Animator 		anim;
	public 	string			intro_text = "To Set suit color \njust click on it to edit, \nafter clicking again";
	public 	bool 			debug;

	/// <summary>
	/// Opening and closing only fire Animator triggers, so the controller must define GO_open and
	/// GO_close.
	/// </summary>
	public virtual void  StartGO (){
		anim.SetTrigger("GO_open");
	}
	
	public virtual void  StartCLOSE (){
		anim.SetTrigger("GO_close");
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		
	}

}
