/*
 * Fetches a fixed ranking page at startup with the legacy WWW class and logs the raw response
 * text.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class webGrab : MonoBehaviour {


	public webGrab(){}

	// Use this for initialization
	public virtual void Start(){
		StartCoroutine(GOTRY());
	}
	
	public virtual IEnumerator GOTRY(){

		WWW www = new WWW ("http://www.issf-sports.org/competitions/worldranking/complete_ranking_by_event.ashx");
		yield return www;

		Debug.Log(www.text);


	}

}
