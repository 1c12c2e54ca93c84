/*
 * Moves the shared setup camera between the player view and the optics or sight setup views, and
 * shows the matching controls. Start finds the game master by tag, takes its player camera and
 * reparents the four setup buttons under it; failures are only logged. Each travel coroutine lerps
 * position and rotation from the camera's current pose toward a campos target or back to the
 * player camera. On arrival it either shows controls or hands control back to the game master
 * after saving.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class stimers {
	public string name;
	public GameObject ob;
	public float val;
}

/// <summary>
/// Camera waypoint with a target transform, field of view and travel speed. The travel coroutines
/// use index 1 as the optics view and index 2 as the sight view.
/// </summary>
[System.Serializable]
public class camsetpos {
	public string name;
	public Transform pos;
	public float fov;
	public float spd;
}


[System.Serializable]
public class gun_cameraSetup : MonoBehaviour {
	
	public gamemaster GM;
	public GameObject playerCamera;
	public GameObject setupCamera;
	
	public camsetpos[] campos;
	

	public anim_button opticsBackButton;
	public anim_button sightBackButton;
	public anim_button sightLeftButton;
	public anim_button sightRightButton;
	
	public GameObject playerUI;
	
	public gun_opticStimer GOS;
	
	public virtual void Start(){
		SetCamAndScripts();
	}
	
	public virtual void SetCamAndScripts(){
		GameObject g_mstr = GameObject.FindWithTag("GAMEMASTER");
		if(g_mstr != null){
			// Any exception here is logged and swallowed, leaving the buttons under their current
			// parents.
			try {
				GM = (gamemaster)g_mstr.GetComponent(typeof(gamemaster));
				playerCamera = GM.player_cam;
				SetButtonsInGUI_area();
			}
			catch(System.Exception e){
				Debug.Log("probably we are in menu mode and gun cannot be setup "+e);
			}

		} else {
			Debug.Log("gun probably in editor, maybe we should clean its second cameras???");
		}
	}
	
	public virtual void SetButtonsInGUI_area(){
		opticsBackButton.gameObject.transform.parent = GM.gameObject.transform;
		sightBackButton.gameObject.transform.parent = GM.gameObject.transform;
		sightLeftButton.gameObject.transform.parent = GM.gameObject.transform;
		sightRightButton.gameObject.transform.parent = GM.gameObject.transform;
	}
	

	public virtual IEnumerator TravelToOpticsSetup(){
		
		GOS.HideFinetuners();
		
		
		Vector3 start_pos = setupCamera.transform.position;
		Vector3 end_pos = campos[1].pos.position; 
		
		Quaternion start_rot = setupCamera.transform.rotation;
		Quaternion end_rot = campos[1].pos.rotation;
		
		float i = 0;

		while(i < 1){
			
			// spd is the fraction of the trip covered per second, so a speed of 2 takes about half
			// a second. i can pass 1 on the last frame, and Lerp clamps it there.
			i += campos[1].spd * Time.deltaTime;
			
			setupCamera.transform.position = Vector3.Lerp(start_pos,end_pos,i);
			setupCamera.transform.rotation = Quaternion.Lerp(start_rot,end_rot,i);

			
			yield return null;

		}
		

		// Only position is snapped here; rotation already reached the target on the final clamped
		// lerp step.
		setupCamera.transform.position = end_pos;
		
		Debug.Log("traveling done!");
		GOS.ShowFinetuners();
		StartCoroutine(opticsBackButton.ShowUI());
		
	}
	
	public virtual IEnumerator TravelFromOptics(){
		
		// Changes are saved before the camera starts moving back.
		GM.CheckAndSaveOptics();
		Debug.Log("should return from optics setup");
		Debug.Log("<color=cyan> <<<< SAVE IF OPTICS CHANGED! </color>");
		opticsBackButton.HideUI();
		GOS.HideFinetuners();
		
		Vector3 start_pos = setupCamera.transform.position;
		Vector3 end_pos = playerCamera.transform.position; 
		
		Quaternion start_rot = setupCamera.transform.rotation;
		Quaternion end_rot = playerCamera.transform.rotation;
		
		float i = 0;

		while(i < 1){
			
			// The return trip reuses the optics speed from campos[1].
			i += campos[1].spd * Time.deltaTime;
			
			setupCamera.transform.position = Vector3.Lerp(start_pos,end_pos,i);
			setupCamera.transform.rotation = Quaternion.Lerp(start_rot,end_rot,i);

			
			yield return null;

		}
		
		setupCamera.transform.position = end_pos;
		// Control returns to the game master only after the camera arrives.
		GM.CustomiseOptics_Back();
	}
	
	public virtual IEnumerator TravelToSightSetup(){
		
		Vector3 start_pos = setupCamera.transform.position;
		Vector3 end_pos = campos[2].pos.position; 
		
		Quaternion start_rot = setupCamera.transform.rotation;
		Quaternion end_rot = campos[2].pos.rotation;
		
		float i = 0;

		while(i < 1){
			
			i += campos[2].spd * Time.deltaTime;
			
			setupCamera.transform.position = Vector3.Lerp(start_pos,end_pos,i);
			setupCamera.transform.rotation = Quaternion.Lerp(start_rot,end_rot,i);

			
			yield return null;

		}
		

		setupCamera.transform.position = end_pos;
		
		Debug.Log("traveling done!");
		ShowSightButtons();
	}
	
	
	
	public virtual IEnumerator GoBackFromSightSetup(){
		
		GM.CheckAndSaveSights();
		HideSightButtons();
		Debug.Log("should return from optics setup");
		Debug.Log("<color=cyan> <<<< SAVE IF SIGHTS CHANGED! </color>");
		Vector3 start_pos = setupCamera.transform.position;
		Vector3 end_pos = playerCamera.transform.position; 
		
		Quaternion start_rot = setupCamera.transform.rotation;
		Quaternion end_rot = playerCamera.transform.rotation;
		
		float i = 0;

		while(i < 1){
			
			// The return trip reuses the sight speed from campos[2].
			i += campos[2].spd * Time.deltaTime;
			
			setupCamera.transform.position = Vector3.Lerp(start_pos,end_pos,i);
			setupCamera.transform.rotation = Quaternion.Lerp(start_rot,end_rot,i);

			
			yield return null;

		}
		
		setupCamera.transform.position = end_pos;
		
		GM.CustomiseSight_Back();
	}
	
	
	
	
	
	
	public virtual void ShowSightButtons(){
		StartCoroutine(sightBackButton.ShowUI());
		StartCoroutine(sightLeftButton.ShowUI());
		StartCoroutine(sightRightButton.ShowUI());
		
		// Half-alpha backdrop behind the sight controls; HideSightButtons sets it back to zero.
		float newa = 0.5f;
		Color col = GOS.sights_back.color;
		col.a = newa;
		GOS.sights_back.color = col;
		
	}
	
	public virtual void HideSightButtons(){
			sightBackButton.HideUI();
			sightLeftButton.HideUI();
			sightRightButton.HideUI();
		
			float newa = 0f;
			Color col = GOS.sights_back.color;
			col.a = newa;
			GOS.sights_back.color = col;
	}
}
