/*
 * Shows one notification at a time from a list of named versions. FindInNotifications looks up a
 * name and starts DesignateNotification, which sets the text, position, bar and ear and fires the
 * version's anim_in trigger. UnDesignateNotification fires anim_out for the version recorded in
 * actual_note. Because of the shared opened flag, a designate request closes an open notification
 * instead of opening a new one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class notez_props {
	public bool 		visibl;
	public Transform 	not_pos;
	public Animator 	notify;
	public TextMesh 	tekst;
	public SpriteRenderer[] 	ears;
	public SpriteRenderer   	bars;
	public int 			actual_note;
	public notez[]		versions;
	public bool 		opened;
}

[System.Serializable]
public class notez {
	public string name;
	public string info;	
	public string anim_in;
	public string anim_out;
	public Vector3 pos;	
	public int		ear;
	public bool 	bar_visible;
	public bool 	visibl;
}

[System.Serializable]
public class camNotifications : MonoBehaviour {
	public Transform note_position;
	public notez_props notification = new notez_props();
	public string take_shoot_notify_sub;
	
	public bool debug = true;
	
	public void MakeAllEarsInvisible() {
		for( int i = 0; i < notification.ears.Length; i++ ) {
			notification.ears[i].enabled = false;
		}
	}
	
	public void SetEar(int ear) {
		notification.ears[ear].enabled = true;
	}
	
	//  <<--  THIS IS THE METHOD THAT STARTS EVERYTHING AT SOME POINT
	public void FindInNotifications(string nme) {
		bool findout = false;
		
		// The loop does not stop at a match, so duplicate names each start their own coroutine.
		for (int i = 0; i < notification.versions.Length; i++) {
			if (nme == notification.versions[i].name) {
				StartCoroutine(DesignateNotification(i));
				findout = true;
			}
		}
		
		if (findout == false) {
			Dbg("WARNING <- no such notification found for ["+nme+"]");
		}
	}
	
	
	
	public IEnumerator DesignateNotification(int ID) {
		
		// Example: with A open, a request for B only closes A; a second request is needed to show
		// B.
		if (notification.opened) {
			UnDesignateNotification();
			yield break;
		}
		
		MakeAllEarsInvisible();
		
		notification.actual_note = ID;
		
		// For test_practice, take_shoot_notify_sub is shown at size 30 instead of the info text.
		if (notification.versions[ID].name == "test_practice") {
			notification.tekst.text = "<size=30>"+ take_shoot_notify_sub +"</size>";
		}
		else {
			notification.tekst.text = notification.versions[ID].info;
		}
		
		Dbg("namjesti poziciju i animaciju prije otvaranja"); 
		notification.versions[ID].visibl = true;
		notification.not_pos.localPosition = notification.versions[ID].pos;
		
		// Bars, ear and the in trigger are applied only after the end of the frame in which the
		// position changed.
		yield return new WaitForEndOfFrame();
		
		// bars setup?
		if (notification.versions[ID].bar_visible) {
			notification.bars.enabled = true;
		}
		else {
			notification.bars.enabled = false;
		}
		
		// ear indexes notification.ears and must be within its length.
		SetEar(notification.versions[ID].ear);				
		notification.opened = true;					
		notification.notify.SetTrigger(notification.versions[ID].anim_in);
	}
	
	public void UnDesignateNotification() {
		int id = notification.actual_note;
		
		if (notification.opened) {
			notification.notify.SetTrigger(notification.versions[id].anim_out);
			notification.opened = false;
			notification.versions[id].visibl = false;
		}
	}
	
	
	public void Dbg(string msg) { if (debug) { Debug.Log(gameObject.name +".[camNotifications] "+ msg); }}
 }
