/*
 * On click, passes the title and link shown in its text meshes to the monitor's link confirmation
 * prompt.
 */
using UnityEngine;
[System.Serializable]
public class saveziMonitorURL_button : MonoBehaviour {
	public saveziMonitor savezi;
	public TextMesh savez_title;
	public TextMesh savez_alias;
	public TextMesh savez_link;
	
	public virtual void OnMouseDown()
	{
		Debug.Log("clicked: "+savez_title.text);
		Debug.Log("visiting link: "+savez_link.text);
		savezi.AskConnectToWebpage(savez_title.text, savez_link.text);
	}
}
