/*
 * Moves the menu camera with iTween between a ring of main positions and zoomed sub-positions, and
 * finally loads the 2_SHOOT scene. Arrow keys or TryChangeMainPosition step camPozition with
 * wraparound. TryChangeSubPosition either zooms into a sub-position or, when already zoomed, pulls
 * back to a main position. amZoomed and controls_enabled are shared flags: a main move clears
 * controls_enabled and FinaliseMainMovement sets it again once the timed move ends, so input
 * during a move is ignored. Each move first turns off every position's trigger_specifics and
 * re-enables only the target's.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class camMenuChanger : MonoBehaviour{

	/// <summary>
	/// Index into camPozitions used by GoToFirstPosition; with the default of 2 the array needs at
	/// least three entries.
	/// </summary>
	public int defaultPosition = 2; 

	public int camPozition; 

	private Camera kamera; 
	
	public float movementSpeed = 1.0f;
	
	public bool controls_enabled = false;
	
	public bool amZoomed = false;	
	
	public int zoomedID_m;
	public int zoomedID_s;
	
	public menucampos[] camPozitions;
	
	public float NUMTRACK;
	
	public float AFTER;

	public float TRAVEL_SPEED;
	
	public float ANIM_PROGRESS; 
	public int ANIM_PROGINT; 
	
	public bool AUTOSTART = false; 
	
	public GameObject SUIT_colormenu; 		
	
	public GameObject NAVbuttons; 
	
	public GameObject LOADING_indicator; 
	public TextMesh LOADING_textMesh; 
	
	public SpriteRenderer camOverlay;
	
	public AudioSource backgroundSoundSource;
	public float backgroundSoundLevel;
	
	private int temp_num;
	
	public virtual void Start () {
		
		// The overlay starts fully opaque so that RemoveOverlay can fade it away.
		Color overlayColor = camOverlay.color;
		overlayColor.a = 1.0f;
		camOverlay.color = overlayColor;
		
    	kamera = Camera.main;
    	
    	// Counts as zoomed until the first main move finishes; FinaliseMainMovement clears this
    	// flag.
    	amZoomed = true;
    	
    	DisableAllSubcolliders(); 
	
    		if(AUTOSTART){
    			StartCoroutine(GoToFirstPosition()); 
    			}
  
}

public virtual IEnumerator GoToFirstPosition(){ 
			// Waits until the end of the first frame before fading and moving.
			yield return new WaitForEndOfFrame(); 
			StartCoroutine(RemoveOverlay()); 
			// TRAVEL_SPEED is the iTween duration in seconds, so 7 makes the opening move slow.
			TRAVEL_SPEED = 7.0f; 
			StartCoroutine(ChangeMainPosition(camPozitions[defaultPosition].pozicija, defaultPosition)); 
			camPozition = defaultPosition; 
			
		}

public virtual IEnumerator RemoveOverlay(){	
			
			float fade;
									
			fade = 0;
			
			while(fade < 1.0f){
							
				// At 0.33 per second, fade reaches 1 after about three seconds; alpha falls from 1
				// to 0 while volume rises from 0 to backgroundSoundLevel.
				fade+=0.33f*Time.deltaTime;				
				
				Color overlayColor = camOverlay.color;
				overlayColor.a = Mathf.Lerp(1.0f, 0.0f, fade);
				camOverlay.color = overlayColor;				
				
				backgroundSoundSource.volume = Mathf.Lerp(0.0f, backgroundSoundLevel, fade);				
				
				yield return null;
				}			
			}

public virtual void GoRight(){
	
		// controls_enabled is cleared here and set again only by FinaliseMainMovement, so holding
		// a key does not queue extra moves.
		if (controls_enabled){
			
		controls_enabled = false;	
			
		// Wraps around: with four positions, stepping right from index 3 goes to 0.
		if(camPozition<camPozitions.Length-1){
     		camPozition++;
     		
     		}
     		else{ //if it is last posi.. back to start
     		camPozition=0;
     		}
     	
      	StartCoroutine(ChangeMainPosition(camPozitions[camPozition].pozicija, camPozition));
      	}
    }

public virtual void GoLeft(){
      	
      	if (controls_enabled){
      	
     	controls_enabled = false;	
     	
     	// Wraps the other way: from 0 it goes to Length-1, e.g. 3 with four positions.
     	if(camPozition > 0){
     		camPozition--;
     		}
     	else{ //if it is first posi.. advance to last position
     		camPozition = (camPozitions.Length-1);
     		}   
     	
      	StartCoroutine(ChangeMainPosition(camPozitions[camPozition].pozicija, camPozition));
      	}
    }

public virtual IEnumerator ChangeMainPosition(Transform to, int num){	

		DisableAllSubcolliders();
	
		float fraction; //'how complete is it', parametar od 0 do 1 koji govori koliko smo [posotkova] blizu promjene pozicije
	
		var atm = kamera.transform;
		
		var dist = Vector3.Distance(atm.position, to.position);
		
		// Keeps the target index for FinaliseMainMovement, which runs after the wait; a later call
		// overwrites it.
		temp_num = num; 
		
 		// The path runs from the camera's current transform to the target, at constant speed over
 		// TRAVEL_SPEED seconds; for example, 1.7 means 1.7 s.
 		var myPath = new Transform[2];
        myPath[0] = atm;
        myPath[1] = to;
     
        iTween.MoveTo( kamera.gameObject, iTween.Hash("time", TRAVEL_SPEED, "path", myPath, "ease", "linear"));
      	
      	iTween.RotateTo(kamera.gameObject, iTween.Hash("rotation", to.transform.localEulerAngles, "time", TRAVEL_SPEED, "ease", "linear"));    
     
		// Waits as long as the tween takes, so finalising happens when the camera arrives.
		yield return new WaitForSeconds (TRAVEL_SPEED);
		FinaliseMainMovement(); 

	}

public virtual void FinaliseMainMovement(){	
		EnableSubcollider(temp_num); 
		amZoomed = false;
		controls_enabled = true;
		NAVbuttons.SetActive(true);	
		}

public virtual void Update () {
	TestButtons(); 
	}

//NEWEST SMART WAY 
public virtual void TryChangeMainPosition(string _where){
	
	// When zoomed, _where is ignored: the camera returns to the current main position, and
	// PostPositionChange gets dir 0 for the sub-position last entered.
	if(amZoomed){	
		
		StartCoroutine(ChangeMainPosition(camPozitions[camPozition].pozicija, camPozition)); 
		
		StartCoroutine(PostPositionChange(zoomedID_m, zoomedID_s, 0)); 
		}
		else
		{ //ostati u sobi i pomaknuti se na kameri lijevo desno po nekoj osnovnoj
		
		 TRAVEL_SPEED = 1.7f; 

		 
		 // Only "_back" and "_next" move the camera; any other string just sets the speed.
		 if(_where == "_back"){
		 	
		 	GoLeft(); 
			
		}else if(_where == "_next"){

			GoRight();
			
		}
		}
	
	}


/// <summary>
/// Unlike ChangeMainPosition there is no wait or finalise step: amZoomed and the disabled controls
/// take effect at once, and the trigger of main position num is enabled immediately.
/// </summary>
public virtual void ChangeSubPosition(Transform to, int num){	
	
		NAVbuttons.SetActive(false);
		
		DisableAllSubcolliders(); 
		
		float fraction; //'how complete is it', parametar od 0 do 1 koji govori koliko smo [posotkova] blizu promjene pozicije
	
		var atm = kamera.transform;
		
		var dist = Vector3.Distance(atm.position, to.position);
		
 		var myPath = new Transform[2];
        myPath[0] = atm;
        myPath[1] = to;
     
        iTween.MoveTo( kamera.gameObject, iTween.Hash("time", TRAVEL_SPEED, "path", myPath, "ease", "linear"));
      	
        iTween.RotateTo(kamera.gameObject, iTween.Hash("rotation", to.transform.localEulerAngles, "time", TRAVEL_SPEED, "ease", "linear"));      	
      	
      	amZoomed = true;
      	     
		controls_enabled = false;
     
		EnableSubcollider(num); 

	}

public virtual void PostSwitchAddons(int m, int s, bool v){

	// A null or empty addon list is skipped; otherwise every addon is set to v.
	if(camPozitions[m].subPozicija[s].switchAddons!=null && camPozitions[m].subPozicija[s].switchAddons.Length > 0){	
		for(int i = 0; i < camPozitions[m].subPozicija[s].switchAddons.Length; i++){
	   		camPozitions[m].subPozicija[s].switchAddons[i].SetActive(v); 
	   		}
	}
	}

public virtual void TryChangeSubPosition(int main_pos, int subs_pos){
		
		var same_main_pos = false;
		if(camPozition == main_pos){
			same_main_pos = true; 			
			} 
		
		// The speed comes from the requested sub-position before either branch, so pulling back
		// out also uses it.
		TRAVEL_SPEED = camPozitions[main_pos].subPozicija[subs_pos].travelSpeed; 
		
		
		//IF WE ARE AT A STARTING POSITION ... TELEPORT US SIDEWAYS, BUT NO HALF-BODY MOVE... 
		if(amZoomed){
		
		camPozition = main_pos; 
		StartCoroutine(ChangeMainPosition(camPozitions[camPozition].pozicija, camPozition)); 
		StartCoroutine(PostPositionChange(zoomedID_m, zoomedID_s, 0)); 
		
		
		if(camPozitions[camPozition].circles!=null)
      		camPozitions[camPozition].circles.SetActive(true); 
		
		PostSwitchAddons(main_pos, subs_pos, true); 
		} 
		else
		{
	   
		   	// Not-zoomed branch: zooms in with dir 1 and turns addons off. It stores zoomedID so
		   	// that a later exit reports this pair.
		   	camPozition = main_pos; 
	  		ChangeSubPosition(camPozitions[main_pos].subPozicija[subs_pos].pozicija,main_pos);
	  		
	  		StartCoroutine(PostPositionChange(main_pos, subs_pos, 1));
	  		
	  		PostSwitchAddons(main_pos, subs_pos, false); 
	  
	  		zoomedID_m = main_pos;
	  		zoomedID_s = subs_pos;

			if(camPozitions[camPozition].circles!=null)
      			camPozitions[camPozition].circles.SetActive(false); 	  
		}

}


public virtual IEnumerator PostPositionChange(int main_pos, int subs_pos, int dir){
			
		//suit editing mode 
		if(main_pos == 1 && subs_pos == 1){	
			if(dir == 0){
				Debug.Log("we exited suit edit mode now");								
				SUIT_colormenu.SendMessage("SetAndHide", false); 			
		    	}
		    else if (dir == 1){
				Debug.Log("we are in suit edit mode now");
				SUIT_colormenu.SendMessage("ShowGUI_components"); 							
			}else{
    		Debug.Log("ERROR: unknown direction!"); 
				}			
			}			
			
			
		//check if we are at the end of path and wish to travel down corridor
  		if(main_pos == 2 && subs_pos == 3 && dir == 1){	
  				
  			    while(!amZoomed){		    	
  			    yield return null; 
  			    } 
  			    
  			    		    Debug.Log("we should load game now!"); 
							StartLoadingLevel(); 
  		}		
			
}


public virtual void DisableAllSubcolliders(){
		
	// Every entry needs trigger_specifics assigned, since the loop touches all positions.
	for(int i = 0; i < camPozitions.Length; i++){
	   	camPozitions[i].trigger_specifics.SetActive(false);	
	   	} 
}

public virtual void EnableSubcollider(int num){   	
		camPozitions[num].trigger_specifics.SetActive(true);	
}


public virtual void TestButtons(){
	// GetKey stays true each frame while the key is held; the controls_enabled check in GoLeft and
	// GoRight limits this to one move at a time.
	if(Input.GetKey ("left")){ 
	   GoLeft();
		} 
	if(Input.GetKey ("right")){
	   GoRight();
		}
}


/********LEVEL LOADING ZONE***********/

public virtual void StartLoadingLevel(){
	LOADING_indicator.SetActive(true); 
	StartCoroutine(TravelToEndOfCorridor()); 	
	}
	
public virtual IEnumerator TravelToEndOfCorridor(){
	
		DisableAllSubcolliders();
	
		float fraction; //'how complete is it', parametar od 0 do 1 koji govori koliko smo [posotkova] blizu promjene pozicije
	
		fraction = 0.0f; 
	
		var atm = kamera.transform.localPosition; 
	
		var perc = 0; 
		
 		// The path goes from the current camera through sub-positions 3 and 4 of main position 2
 		// over 2 seconds, while rotation turns toward sub-position 3's angles; position 2
 		// therefore needs at least five sub-positions.
 		var myPath = new Transform[3];
        myPath[0] = kamera.transform;
        myPath[1] = camPozitions[2].subPozicija[3].pozicija;
        myPath[2] = camPozitions[2].subPozicija[4].pozicija;
       
        iTween.MoveTo( kamera.gameObject, iTween.Hash("time", 2, "path", myPath, "ease", "easeInOutCubic"));
      	
      	iTween.RotateTo(kamera.gameObject, iTween.Hash("rotation", myPath[1].transform.localEulerAngles, "time", 2, "ease", "easeInOutCubic"));      	
      	
      	// Activation is held back so progress can drive the loading text and the overlay first.
      	AsyncOperation async = Application.LoadLevelAsync("2_SHOOT");
	      	
		async.allowSceneActivation=false;

		while (!async.isDone)
			{
			
			// Shows whole percent, e.g. progress 0.45 displays "45".
			perc = (int)(async.progress * 100); 
			LOADING_textMesh.text = perc.ToString();

			Color overlayColor = camOverlay.color;
			overlayColor.a = Mathf.Lerp(0.0f, 1.0f, async.progress);
			camOverlay.color = overlayColor;
			
			// Unity keeps progress at 0.9 while activation is blocked; releasing it at that point
			// lets the load finish, with the overlay already at about 0.9 alpha.
			if (async.progress >= 0.9f)
					{	
							async.allowSceneActivation = true;
					} 
			
			yield return null;
			
			}
      	     	
	}


public virtual void ActivateScene(){
	
	} 

}
