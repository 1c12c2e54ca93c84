/*
 * Picks a horizontal local offset for trig_group from the main camera's aspect ratio, and for wide
 * screens also from the exact screen width. The offset is applied once at start.
 */
using UnityEngine;

[System.Serializable]
public class positioner_triggerGUI : MonoBehaviour
{
    public  Camera          calcCamera;
    public  GameObject      trig_group;
    	
	private void  Start (){
		Debug.Log ("ASPECT of CAM is: " + UnityEngine.Camera.main.aspect);
		
		SetPositionByAspectRatio();
		
	}

	public virtual void  SetPositionByAspectRatio (){
		
		float oddesnut 		= 0;
		
		// Bands are tested from widest down, so each aspect gets the first band it reaches. For
		// example, 1.6 fails the 16:9 and 5:3 tests and gets -1.100, and anything below 1.5 gets
		// -1.340.
		if(UnityEngine.Camera.main.aspect >= 1.7f ){
		
			Debug.Log ("16:9");

			switch(Screen.width){
				case 1024:
					oddesnut			= -0.974f;
				break;
				case 1280:
					oddesnut			= -0.968f;
				break;
				case 1920:
					oddesnut			= -0.965f;
				break;
				default:
					oddesnut			= -1.010f;
				break;
			}

			
		}else if(UnityEngine.Camera.main.aspect >= 1.666666f){
		
			Debug.Log ("5:3");

			oddesnut			= -1.049f;
			
		}else if(UnityEngine.Camera.main.aspect >= 1.6f){
			
			Debug.Log ("16:10");
			
			oddesnut			= -1.100f;
		}else if(UnityEngine.Camera.main.aspect >= 1.5f){
			
			Debug.Log ("3:2");

			oddesnut			= -1.187f;
		}else{
			
			Debug.Log ("4:3");

			oddesnut			= -1.340f;
		}
		
		// Only x is replaced; y and z keep their current values.
		Vector3 lp 				= trig_group.transform.localPosition;
		lp.x					= oddesnut;
		trig_group.transform.localPosition = lp;
	}

}
