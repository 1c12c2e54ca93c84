/*
 * Draws a small box with the object's name and two bars near its screen position on every GUI
 * pass. The box is visible only while the StartCountGUI coroutine is counting down.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class followGUIadvanced : MonoBehaviour {
	
	public	GUISkin			skins;
	private Camera			cam;
	private Transform		target;
	
	private Rect			rect = new Rect(0,0,100,30);
	private Vector2			offset = new Vector2(43, -17);
	
	public 	int				trackShield;
	public 	int 			trackHull;
	
	private bool			showGUI;
	private float			showTime = 7.0f;
	private float			t;
	
	
	// Use this for initialization
	public virtual void  Start (){
		// Needs an object tagged MainCamera at start, because OnGUI projects the target through
		// that camera every pass.
		cam 	= (Camera)GameObject.FindWithTag("MainCamera").GetComponent(typeof(Camera));
		target	= transform;
		
	}
	
	public virtual void  OnGUI (){
		
		GUI.skin = skins;
		
		Vector3 p 		= cam.WorldToScreenPoint (target.position);
		
		rect.x			= p.x + offset.x;
		// Screen y grows upward while GUI y grows downward, so the point is flipped and the box is
		// raised by its own height before the offset is applied.
		rect.y			= (Screen.height - p.y) - rect.height + offset.y;
		
		DrawData();
	}
	
	public virtual void  DrawData (){
		if(showGUI)
		{
		GUI.BeginGroup (new Rect (rect.x,rect.y, 100, 30), string.Empty, "Box");
		GUI.Label(new Rect(5,2, 90, 10), string.Empty+target.name, "nme");
		// trackShield and trackHull are read as percentages: a value of 50 gives a bar 45 pixels
		// wide out of 90.
		GUI.Label(new Rect(5, 13, 90*(trackShield*0.01f), 5), string.Empty, "bar");
		GUI.color=Color.red;
		GUI.Label(new Rect(5,19, 90*(trackHull*0.01f), 5), string.Empty, "bar");
		GUI.EndGroup ();
		}
	}
	
	/// <summary>
	/// Sets t to showTime and counts it down by frame time, so the box stays up for about seven
	/// seconds unless showTime is changed.
	/// </summary>
	public virtual IEnumerator  StartCountGUI (){
		t 			= showTime;
		showGUI		= true;
		
		while(t>0)
		{
			t-= 1*Time.deltaTime;
			yield return null;
		}
		
		t			= 0;
		showGUI 	= false;
	}
}
