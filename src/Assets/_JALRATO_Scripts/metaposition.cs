/*
 * Converts the distance between T_ref and pogodakMark_real into a shooting-ring score every frame.
 * The distance is scaled by calibration, and 1 minus that value is clamped to 0..1. That result
 * interpolates between 1 and 10.8, and the score is formatted to one decimal. A scaled distance
 * above 1 is a foul. FOLLOW_text shows the current result and places the labels above this object.
 */
using UnityEngine;

[System.Serializable]
public class metaposition : MonoBehaviour {
	
	public float calibration;
	public Transform pogodakMark_real;
	
	float min_scr = 1f; // allways be 1
	float max_scr = 10.8f; // allways be 10.8
	float distance;
	float re_distance;
	
	public TextMesh T_mesh;
	public TextMesh T_mesh_small;
	public Transform T_ref;
	
	public bool isFOUL;
	
	public string REAL_SCORE;
	public float REAL_SCORE_float;
	public float MAX_SCORE_HARDCODED = 10.9f;
	public float TOLERANCE           = 10.81f;

	// Use this for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
		distance = Vector3.Distance(T_ref.position, pogodakMark_real.position);
		
		re_distance = distance*calibration;
		
		// Worked example: re_distance 0.5 gives lerpp 0.5, skor 1 + 9.8 × 0.5 = 5.9, and
		// doScoreStuff turns that into "6.0".
		float lerpp = 1f - re_distance;
		
		lerpp = Mathf.Clamp(lerpp,0f,1f);
		
		float skor = Mathf.Lerp(min_scr,max_scr,lerpp);
		
		// convert distance to ring shoot;
		
		if(re_distance > 1f){
			// Past the outer ring the numeric score is zeroed, so REAL_SCORE_float does not keep
			// the previous frame's value.
			REAL_SCORE = "FOUL";
			REAL_SCORE_float = 0f;
			isFOUL = true;
		}else{
			REAL_SCORE = doScoreStuff(skor);
			isFOUL = false;
		}
	} // Update end();
	
	/// <summary>
	/// The label colour is used only for the editor debug line, red for a foul and green otherwise;
	/// the text meshes are lifted 0.09 and 0.05 units above this object.
	/// </summary>
	public virtual void FOLLOW_text(){
		Color rotcolor;

		T_mesh.text = REAL_SCORE;
		T_mesh_small.text = "" + re_distance;

		if(isFOUL){
			rotcolor = Color.red;
		}else{
			rotcolor = Color.green;
		}
		
		T_mesh.gameObject.transform.position = this.gameObject.transform.position + ( Vector3.up*0.09f);
		T_mesh_small.gameObject.transform.position = this.gameObject.transform.position + ( Vector3.up*0.05f);
			
		Debug.DrawLine(this.transform.position, T_ref.position, rotcolor);
	}
	
	public virtual string doScoreStuff(float skor){
		
		string tmp = string.Empty;
		
		if(skor >= TOLERANCE){
			
			tmp = "10.9";
		}else{
			
			// Adds 0.1 and caps at MAX_SCORE_HARDCODED. At zero distance, skor 10.8 gives 10.9.
			REAL_SCORE_float = (skor + 0.1f);
			REAL_SCORE_float = Mathf.Clamp(REAL_SCORE_float,0f,MAX_SCORE_HARDCODED);
			tmp = REAL_SCORE_float.ToString("F1");
		}
		
		
		return tmp;
	}
	
	
}
