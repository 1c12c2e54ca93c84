/*
 * Plain serializable record: an id, four strings and an integer isurl.
 */
using UnityEngine;

[System.Serializable()]
public class savezi_info {
	public int id;
	public string title;
	public string alias;
	public string tip;
	public string link;
	public int isurl;
}
