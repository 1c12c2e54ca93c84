/*
 * Holds the text meshes shown by one row of a monitor list.
 */
using UnityEngine;

[System.Serializable]
public class savezi_monitor_bar {
	
	
	//monitor bare info
	public TextMesh ID;
	public TextMesh NAME;
	
	public TextMesh ALIAS;
	public TextMesh WEB;


}
