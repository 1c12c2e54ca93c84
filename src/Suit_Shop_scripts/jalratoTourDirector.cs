using UnityEngine;

/// <summary>
/// Holds tour_description entries set in the editor. Start and Update do nothing.
/// </summary>
[System.Serializable]
public class jalratoTourDirector : MonoBehaviour {

public tour_description[] tour_descript;

	// Use this for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
	}
}
