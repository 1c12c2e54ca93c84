/*
 * A click asks the object tagged GAMEMASTER to show the screenshot question. CapImagesToDisk then
 * plays a sound and has the monitor capture a screen using screen_name.
 */
using UnityEngine;
using System;
[System.Serializable]
public class screenshotButton : MonoBehaviour {
	public monitorRegister monitor;
	public string screen_name = "SWC_";
	public AudioSource zvuk;
	public bool actually_do_capture = true;

	public virtual void Start()
	{

	}

	public virtual void OnMouseDown()
	{
		GameObject GM = GameObject.FindWithTag("GAMEMASTER");
		GM.SendMessage("ShowQuestion","take_screenshot");

	}
	public virtual void CapImagesToDisk()
	{
		zvuk.Play();
		monitor.SendMessage("ActuallyCaptureTHISscreen",screen_name);
		
	}
}
