/*
 * Queues text messages with icons and plays them one at a time in a bar that slides down from
 * above the screen, stays for setup.timeout seconds and slides back up. It then waits
 * setup.in_between and checks the queue again. Messages join messageStream through
 * AddMessageToStream or the BAR_ helpers, but only AddAndShowMessage also starts playback.
 * bar_is_out and setup.bar_is_animating act as a lock, so waiting checks do not start a second
 * bar. OnGUI draws the bar every pass, even while it sits off screen.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Maps an icon name used in messages to its texture; names are compared exactly.
/// </summary>
[System.Serializable]
public class notifyicons 
{
	public string nme;
	public Texture2D ico;
}
[System.Serializable]
public class notifysetup
{
	/// <summary>
	/// True while the bar slides in or out; together with bar_is_out it makes CheckMessageStream
	/// wait.
	/// </summary>
	public bool bar_is_animating;
	public GUISkin skins;

	public Rect guiBAR_size;
	public float timeout = 3.0f;
	public float in_between = 0.33f;
	
	/// <summary>
	/// Bar height in pixels. The hidden position is this value plus 10 above the top, and the icon
	/// is a square of this value minus 20.
	/// </summary>
	public float bar_thickness = 100;
	public Rect icon_size;
	public Rect text_area_size;
}

[System.Serializable]
public class messagecontent
{
	public string title;
	public Texture2D icon;
	public string txt;
	/// <summary>
	/// Placed into a rich text size tag. AddMessageToStream never sets it or title, so every queued
	/// message uses 33.
	/// </summary>
	public int text_size = 33;
}

[System.Serializable]
public class notifyGUI_bar : MonoBehaviour {
//this is the core class for text notification cloud of data


	public bool bar_is_out;

	public notifysetup setup			= new notifysetup();
	
	public notifyicons[] icons;
	
	public int message_to_see;
	/// <summary>
	/// This is what OnGUI draws. It stays set after the bar hides, so the last message remains
	/// drawn off screen.
	/// </summary>
	public messagecontent message_shown	= new messagecontent();
	
	public List<messagecontent> messageStream = new List<messagecontent>();
	
	public bool test_GUI;

	public virtual void  Start (){
		
		SetGUIbarSize();
		
		if(test_GUI){	StartCoroutine(TestBAR());}
	}
	
	//testing sequence
	public virtual IEnumerator  TestBAR (){
		
		// Waits twice the timeout before queueing the test messages.
		yield return new WaitForSeconds(setup.timeout + setup.timeout);
		
		Debug.Log("testing of GUI notification bar is initialised!");
		
		AddMessageToStream("Some WELCOME message", "thumb");
		AddMessageToStream("Some ERROR message", "error");
		AddMessageToStream("Some NOTIFY message", "notify");
		AddMessageToStream("Some SUCCESS message","success");
		AddMessageToStream("Some BRONZE message","bronze");
		AddMessageToStream("Some SILVER message","silver");
		AddMessageToStream("Some GOLD message","gold");
		// The seven messages are queued first and a single check starts playback; each hide then
		// pulls the next message.
		StartCoroutine(CheckMessageStream());
		
	}
	
	public virtual void  BAR_thumb (string msg){
		AddMessageToStream(msg,"thumb");
	}
	
	public virtual void  BAR_error (string msg){
		AddMessageToStream(msg,"error");
	}
	
	public virtual void  BAR_notify (string msg){
		AddMessageToStream(msg,"notify");
	}
	
	public virtual void  BAR_success (string msg){
		AddMessageToStream(msg,"success");
	}
	
	public virtual void  BAR_bronze (string msg){
		AddMessageToStream(msg,"bronze");
	}
	
	public virtual void  BAR_silver (string msg){
		AddMessageToStream(msg,"silver");
	}
	
	public virtual void  BAR_gold (string msg){
		AddMessageToStream(msg,"gold");
	}
	
	public virtual void  AddAndShowMessage ( string msg ,   string ico  ){
		
		AddMessageToStream(msg,ico);
		
		StartCoroutine(CheckMessageStream());
		
	}
	
	public virtual void  AddMessageToStream ( string msg ,   string ico  ){
		
		// The placeholder added here is replaced by a second new instance two lines down; only
		// icon and txt are filled in.
		messageStream.Add(new messagecontent ());
		
		int last_index 			= messageStream.Count -1;
		
		messageStream[last_index] = new messagecontent ();
		messageStream[last_index].icon = GetIconFromName(ico);
		messageStream[last_index].txt = msg;
	}
	
	public virtual Texture2D GetIconFromName ( string nme  ){

		Texture2D	ico0 	= null;
		bool 		found 	= false;
		
		// The loop does not stop at a match, so with duplicate names the last one wins. An unknown
		// name gives a null icon.
		for (int ic = 0; ic < icons.Length; ic++){
			if(icons[ic].nme == nme){
				ico0 		= icons[ic].ico; 
				found 		= true;
			}
		}
		
		if(found){
			Debug.Log("we found icon for notification with name ["+nme+"]");
		}else{
			Debug.Log("there is no icon for notification with name ["+nme+"]");
		}
		
		return ico0;
	}
	
	/// <summary>
	/// Started once by every AddAndShowMessage and once after every hide, so several checks can be
	/// waiting at the same time; the recheck after waiting stops one of them from reading an
	/// emptied queue.
	/// </summary>
	public virtual IEnumerator  CheckMessageStream (){
		
		if(messageStream.Count > 0){
			
			//use lock to await, the bar is taken from its slide in until it is hidden
			while(bar_is_out || setup.bar_is_animating){
				yield return null;
			}
			//another waiting check may have shown the last message meanwhile
			if(messageStream.Count == 0){ yield break; }
			
			SetAndShowMessage();
			Debug.Log("message stream has ["+messageStream.Count+"] messages in queue, continue playout");
		
		}else {
			Debug.Log("message stream is empty");
		}
	}
	
	public virtual void  SetAndShowMessage (){
		
		// The first message is removed right after ShowGUIbar starts. Its first step has already
		// set bar_is_animating by then, so a waiting check that resumes later still sees the lock.
		message_shown 			= messageStream[0];
		
		StartCoroutine(ShowGUIbar());
		
		messageStream.RemoveAt(0);

	}

	public virtual void SetGUIbarSize(){
	
		// With integer division the bar covers the right two thirds of the screen: at 1920 wide it
		// starts at x 640 and is 1280 wide. With thickness 100 it sits at y -110, fully above the
		// view.
		setup.guiBAR_size = new Rect((Screen.width/3),0-(setup.bar_thickness+10),Screen.width-(Screen.width/3),setup.bar_thickness);

		float icon_size			= setup.bar_thickness - 20;

		setup.icon_size				= new Rect (10, 10, icon_size, icon_size);
		// Inside the group the icon sits 10 pixels in from the left and top. With thickness 100
		// the text starts at x 100 and is 1280 minus 110 = 1170 wide, ending 10 pixels before the
		// group's right edge.
		setup.text_area_size		= new Rect(20+icon_size, 10, setup.guiBAR_size.width - (icon_size+30),setup.bar_thickness-20);		
	}
	
	public virtual void  OnGUI (){
		
		GUI.skin			= setup.skins;

				GUI.BeginGroup (setup.guiBAR_size, string.Empty, "outlineButton");
				GUI.Label		(setup.icon_size, message_shown.icon, "Button");
				GUI.Box			(setup.text_area_size, "<size="+message_shown.text_size+">"+message_shown.txt+"</size>", "Button");
				GUI.EndGroup	();
		
	}
	
	public virtual IEnumerator  ShowGUIbar (){
		
		setup.bar_is_animating 			= true;
		
		float tgui_deltaTime 			= 0;
		float tgui_position 			= 0 ;
		float dt_now_pos				;
		float dt_then_pos 				;
		
		//float enter rules
		dt_now_pos						= setup.guiBAR_size.y;
		dt_then_pos						= 0;
		
		while(tgui_deltaTime < 1){
			// Progress grows by three times the frame time, so the slide takes about a third of a
			// second. Lerp clamps at 1, so the last frame lands exactly on y 0.
			tgui_deltaTime 			+= 3 * Time.deltaTime;
			tgui_position 			= Mathf.Lerp(dt_now_pos,dt_then_pos,tgui_deltaTime);
			setup.guiBAR_size.y 	= tgui_position;
			
			yield return null;
		}
		
		// bar_is_animating is cleared only after bar_is_out is set, so the lock never opens
		// between the slide-in and the timeout.
		bar_is_out 				= true;
		setup.bar_is_animating 	= false;
		
		
		Debug.Log("message is shown");
		
		yield return new WaitForSeconds(setup.timeout);
		
		Debug.Log("message timeout, hiding it now");
		
		StartCoroutine(HideGUIbar());
		
	}
	
	public virtual IEnumerator  HideGUIbar (){
		
		setup.bar_is_animating 	= true;
		
		float tx_deltaTime 			= 0;
		float tx_position 			= 0 ;
		float now_pos				;
		float then_pos 				;
		
		//load enter rules
		now_pos						= setup.guiBAR_size.y;
		// This target equals the start position from SetGUIbarSize, so the bar ends fully above
		// the screen.
		then_pos					= 0-(setup.bar_thickness+10);
		
		while(tx_deltaTime < 1){
			tx_deltaTime 			+= 3 * Time.deltaTime;
			tx_position 			= Mathf.Lerp(now_pos,then_pos,tx_deltaTime);
			setup.guiBAR_size.y 	= tx_position;
			yield return null;
		}
		
		bar_is_out 			= false;
		setup.bar_is_animating = false;
		
		Debug.Log("message is hidden");
		
		yield return new WaitForSeconds(setup.in_between);
		
		// Each hide triggers the next check, which keeps the queue draining. Messages added with
		// AddMessageToStream alone play only once some check like this runs.
		StartCoroutine(CheckMessageStream());
		
	}
	
	
}
