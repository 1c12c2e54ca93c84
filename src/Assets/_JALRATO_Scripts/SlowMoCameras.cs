using UnityEngine;

/// <summary>
/// Record of one shot, kept for the slow-motion camera.
/// </summary>
[System.Serializable]
public class sreg {
	
	// shot registration to use in slowmo CAM
	
	public int id; // id of the shot
	
	public Vector2 real_position; // 2d position slowmo position on the TARGET
	public float real_distance; // distance of that position
	
	public float shot_time;
	public string time_string; 
	
	public GameObject ob;  // object id of bullet to reference
	
	public float SCORE;
	public string SCORE_STRING;
	
}


/// <summary>
/// Pairs a shooting target object with the TextMesh that shows its score.
/// </summary>
[System.Serializable]
public class sloo {

	public GameObject go;// gameobject for shooting and scoring
	public TextMesh textMesh; //textmesh for score;
	
}
