/*
 * Makes a 3D object act as a menu arrow. It grows by a fifth while hovered and, when clicked,
 * steps the menu animator through customize, gunshop and exit, taking the direction from the
 * object's name.
 */
using UnityEngine;

[System.Serializable]
public class menuNAVbutton : MonoBehaviour {
	
	public 	camMenuMessenger			CNN;
	public 	Animator 					Anim;
	public 	Vector3						origSize;
	public 	bool						debug = true;
	
	// Use this for initialization
	public virtual void  Start (){
		// The scale is captured once at start, so leaving the button always restores this starting
		// size.
		origSize 		= transform.localScale;
	}
	
	public virtual void  OnMouseDown (){
		ChangeCamPosition ();
	}
	
	public virtual void  OnMouseEnter (){
		transform.localScale 	= new Vector3(origSize.x*1.2f,origSize.y*1.2f,origSize.z*1.2f);
	}
	
	public virtual void  OnMouseExit (){
		transform.localScale 	= origSize;
	}
	
	public virtual void  ChangeCamPosition (){
		
		// Only objects named exactly "_back" or "_next" react to a click; any other name does
		// nothing.
		switch(gameObject.name)
		{
			case "_back":
				GoBack();
				break;
			
			case "_next":
				GoNext();
				break;
				
			default:break;
		}
	}
	
	public virtual void  GoNext (){
		
		// Next moves gunshop to customize, customize to exit and exit to gunshop, and GoBack runs
		// the same cycle in reverse, both starting from CNN.main_pos.
		switch(CNN.main_pos)
		{
				case "customize":
					Anim.SetTrigger("exit");
					break;
			
				case "gunshop":
					Anim.SetTrigger("customize");
					Dbg("check for try purchase rifle notify");
					break;		
					
				case "exit":
					Anim.SetTrigger("gunshop");
					Dbg("check for try shoot notify");
					break;		
				default:
					Dbg("unknown menu button command");
					break;
		}
		
	}
	
	public virtual void  GoBack (){
		
		switch(CNN.main_pos)
		{
				case "customize":
					Anim.SetTrigger("gunshop");
					break;
			
				case "gunshop":
					Anim.SetTrigger("exit");
					break;		
					
				case "exit":
					Anim.SetTrigger("customize");
					break;		
				default:
					Dbg("unknown menu button command");
					break;
		}
	}
	
	public virtual void  Dbg (string msg){
		if(debug == true)
		{
			Debug.Log(transform.name +".[menuNAVbutton] "+msg);
		}
	}
}
