/*
 * Turns a drag on one tuner panel into per-frame optic adjustments on the shared gun_opticStimer.
 * Pressing starts tuning and hides the other axis's panel. While calculating is true, each frame
 * writes a scaled step for this panel's axis, zeroes the other axis, and applies the step.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class gun_opticStimerPanel : MonoBehaviour {

	
	
	public gun_opticStimer GOS;
	
	public bool vertical;
	public bool calculating;
	
	public float h;
	public float v;
	
	private float horozontalSpeed;
	private float verticalSpeed;
	
	public Vector3 lastPos;
	
	// Use this for initialization
	public virtual void Start () {
		calculating = false;
		GOS.optic_direction.sprit.enabled = false;
		
		horozontalSpeed = 0.03f;
		verticalSpeed = 0.015f;
		lastPos = Vector2.zero;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(calculating){

			MobileTuneControls();
			GOS.DoTunerUpdates();
		}
	}
	
	public virtual void OnMouseDown(){
		TurnOffOther();
		lastPos = Input.mousePosition;
		GOS.optic_direction.sprit.enabled = true;
		calculating = true;
	}
	
	public virtual IEnumerator OnMouseUp(){
		calculating = false;
		TurnOnOther();
		// The 0.2 s wait keeps the direction arrow visible briefly after the drag ends.
		yield return new WaitForSeconds(0.2f);
		GOS.optic_direction.sprit.enabled = false;
	}
	
	public virtual void TurnOffOther(){
		if(vertical){
			GOS.TurnHorisontal(false);
		} else {
			GOS.TurnVertical(false);
		}
	}
	
	public virtual void TurnOnOther(){
		if(vertical){
			GOS.TurnHorisontal(true);
		} else {
			GOS.TurnVertical(true);
		}
	}
	
	
	public virtual void MobileTuneControls(){
		if (Input.touchCount == 1) {
			Touch touch = Input.GetTouch(0);
        	if(touch.phase == TouchPhase.Moved) {
            	if(vertical){
					// The step is speed times the pixel delta for the frame. For example, a
					// 20-pixel upward move gives 0.015 * 20 = 0.3.
					v = GOS.V_tune = verticalSpeed*touch.deltaPosition.y;
					h = GOS.H_tune = 0;
				} else {
					h = GOS.H_tune = horozontalSpeed*touch.deltaPosition.x;
					v = GOS.V_tune = 0;
				}
				
        }
		}
	}
	
	public virtual void EditorTuneControls(){
		
		// Mouse variant: the movement since the previous call stands in for the touch delta, so
		// lastPos must be refreshed at the end of every call.
		Vector3 thisFramePos = (Input.mousePosition-lastPos);
		
		if(vertical){
			v = GOS.V_tune = verticalSpeed*thisFramePos.y;
			h = GOS.H_tune = 0;
		} else {
			h = GOS.H_tune = horozontalSpeed*thisFramePos.x;
			v = GOS.V_tune = 0;
		}
		
		lastPos = Input.mousePosition;
	}
}
