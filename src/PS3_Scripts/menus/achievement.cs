/*
 * Serializable record of one achievement: its identity, texts, dependency, progress values and
 * whether to announce it.
 */
using UnityEngine;

[System.Serializable]
public class achievement{
	
	public string name;
	public int id;
	
	public string title;
	public string description;

	public string incomplete;
	public int dependency;
	
	public int progress;
	public int percentage;
	public bool finished;
	
	public bool announce = true;
	
	}
