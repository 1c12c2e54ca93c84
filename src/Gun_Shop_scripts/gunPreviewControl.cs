/*
 * Lets the player inspect the gun selected by gMenu.for_gun_id in the shop and confirm its
 * purchase. Activate3D records the model parent's local position and the model's rotation,
 * disables pelletTrigger, and enables preview after a short delay. From then on Update sends touch
 * input to MobileViewerControls while gMenu.preview_3D_is_clickable is set.
 * ReturnGunToInitialPosition animates back to the recorded pose and ends the preview. The sprite
 * fade coroutines crossfade the gun card sprite against the 3D model, and OnGUI draws a modal
 * purchase dialog while question_visible is true.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class gunPreviewControl : MonoBehaviour {
	
	public gunMenu gMenu;
	
	public float PAN_speed = 0.33f;
	public float ORB_speed = 0.33f;
	
	private bool preview_enabled = false;
	
	/// <summary>
	/// One shared set of memo values, written by Activate3D and read by pan clamping and by both
	/// return coroutines; they always describe the last gun activated.
	/// </summary>
	private Vector3 memo_position;
	private Quaternion memo_rotation_q;
	private Vector3 memo_rotation_v;
	
	private bool panning;
	
	/// <summary>
	/// Half-range of allowed parent movement around memo_position on x and y.
	/// </summary>
	public Vector2 limit_mov; 
	
	public BoxCollider pelletTrigger;
	
	public bool question_visible = false;
	public Vector2 notifySize;
	public GUISkin skins;
	
	public virtual void Start(){
		
		// notifySize is the screen size, so the dialog is built at half width and half height.
		notifySize.x = Screen.width;
		notifySize.y = Screen.height;
		
	}
	
	public virtual void Update () {
	
		if (preview_enabled){
			DoPreviewStuffDude();
		}
	}
	
	public Vector3 lastPos = Vector2.zero;
	
	public virtual void OnGUI(){
		if(question_visible){
			ShowQuestionGUI();
		}
	}
	
	/// <summary>
	/// On a 1920 × 1080 screen, notifyCenter is (960, 540) and the dialog rect is (480, 270, 960,
	/// 540). The full-screen box drawn first covers the scene behind the dialog.
	/// </summary>
	public virtual void ShowQuestionGUI(){
		
			GUI.skin = skins;
			
			Vector2 notifyCenter = new Vector2(notifySize.x/2,notifySize.y/2);
			Rect notifyRect = new Rect(Screen.width/2-(notifyCenter.x/2),Screen.height/2-(notifyCenter.y/2),notifyCenter.x, notifyCenter.y);
			GUI.Box(new Rect(0,0,Screen.width,Screen.height),string.Empty);
			GUI.BeginGroup(notifyRect, string.Empty,(GUIStyle)"Box");
		
		
			GUI.Box(new Rect(10,10,notifyRect.width-20,notifyRect.height-150),
				"<size=33>\nAre you shure you want to buy selected item? \n\n"
					+gMenu.dataRef[4].text+"\n"
						+gMenu.dataRef[0].text
								+"\nprice: <color=yellow>"+gMenu.pricetag.text+"</color> </size>");
		
			// Cancel and Accept are each 200 × 100 and sit side by side at the dialog's
			// bottom-right. Both make the 3D preview clickable again and close the dialog.
			if(GUI.Button(new Rect(notifyRect.width-410,notifyRect.height-100,200,100),
				"<size=33>Cancel</size>")
				){
			
				gMenu.preview_3D_is_clickable = true;
				question_visible = false;
			
			}
		
			if(GUI.Button(new Rect(notifyRect.width-200,notifyRect.height-100,200,100),
				"<size=33>Accept</size>")
				){
			
				gMenu.ProceedGUN_purchase(gMenu.for_gun_id);
				gMenu.preview_3D_is_clickable = true;
				question_visible = false;
			
			}
		
			GUI.EndGroup();
	}
	
	
	/// <summary>
	/// Only the touch controls are driven here, and only while the menu allows clicking on the
	/// preview.
	/// </summary>
	public virtual void DoPreviewStuffDude(){
		if(gMenu.preview_3D_is_clickable)
			MobileViewerControls();
	}
	
	
	/// <summary>
	/// Fire1 orbits only when not panning, so holding both buttons pans.
	/// </summary>
	public virtual void StandaloneVieverControls(){
		bool not_turning = false;
		if(Input.GetButton("Fire1") && !panning){
			ORBIT_view();
			not_turning = true;
		}
		if(Input.GetButton("Fire2")){
			panning = true;
			PAN_view();
			not_turning = true;
		}else{
			panning = false;
		}
		
		// While no button is held, lastPos follows the mouse, so a new drag starts with a zero
		// delta instead of a jump.
		if(!not_turning){
			lastPos = Input.mousePosition;
		}
		
	}
	
	/// <summary>
	/// Moves the parent opposite to horizontal mouse motion and with vertical motion, then clamps
	/// each axis. For example, a 10 px drag right at speed 0.33 moves x by -3.3; with memo x 0 and
	/// limit 0.5, x is clamped to -0.5.
	/// </summary>
	public virtual void PAN_view(){
		
		Vector3 tempPos = Input.mousePosition - lastPos;
		Transform TRANS = gMenu.gunPositions[gMenu.for_gun_id].gun_model.transform;
	
		
		// HORIZONTAL AXIS
		
		float newpos = TRANS.parent.transform.localPosition.x - (tempPos.x*PAN_speed);
		Vector3 tmp = TRANS.parent.transform.localPosition;
		tmp.x = newpos;
		TRANS.parent.transform.localPosition = tmp;
		
		float med = Mathf.Clamp(TRANS.parent.transform.localPosition.x,memo_position.x-limit_mov.x,memo_position.x+limit_mov.x);
		Vector3 tmp2 = TRANS.parent.transform.localPosition;
		tmp2.x = med;
		TRANS.parent.transform.localPosition = tmp2;
		
		
		// VERTICAL AXIS
		
		float newpos2 = TRANS.parent.transform.localPosition.y + (tempPos.y*PAN_speed);
		Vector3 tmp3 = TRANS.parent.transform.localPosition;
		tmp3.y = newpos2;
		TRANS.parent.transform.localPosition = tmp3;
		
		float med2 = Mathf.Clamp(TRANS.parent.transform.localPosition.y,memo_position.y-limit_mov.y,memo_position.y+limit_mov.y);
		Vector3 tmp4 = TRANS.parent.transform.localPosition;
		tmp4.y = med2;
		TRANS.parent.transform.localPosition = tmp4;
		
		lastPos = Input.mousePosition;
	}
	
	/// <summary>
	/// Vertical mouse motion changes pitch and horizontal motion changes yaw, both scaled by
	/// ORB_speed.
	/// </summary>
	public virtual void ORBIT_view(){
		Vector3 tempPos = Input.mousePosition - lastPos;
		
		float newX = gMenu.gunPositions[gMenu.for_gun_id].gun_model.transform.localEulerAngles.x - (tempPos.y * ORB_speed);
		Vector3 tmp = gMenu.gunPositions[gMenu.for_gun_id].gun_model.transform.localEulerAngles;
		tmp.x = newX;
		gMenu.gunPositions[gMenu.for_gun_id].gun_model.transform.localEulerAngles = tmp;
		
		float newY = gMenu.gunPositions[gMenu.for_gun_id].gun_model.transform.localEulerAngles.y - (tempPos.x * ORB_speed);
		Vector3 tmp2 = gMenu.gunPositions[gMenu.for_gun_id].gun_model.transform.localEulerAngles;
		tmp2.y = newY;
		gMenu.gunPositions[gMenu.for_gun_id].gun_model.transform.localEulerAngles = tmp2;
		
		lastPos = Input.mousePosition;
	}
	
	
	/// <summary>
	/// Does nothing while a preview is already running, so the memo values are not overwritten with
	/// an already moved pose.
	/// </summary>
	public virtual IEnumerator Activate3D(){
		
		if(!preview_enabled){
			
			pelletTrigger.enabled = false;
			
			Debug.Log("activating model... and disabling pellet trigger");
			
			// memorise gun position and rotation, so we can get it back after we exit in this script
			Transform TRANS = gMenu.gunPositions[gMenu.for_gun_id].gun_model.transform;
			memo_position = TRANS.parent.transform.localPosition;
			memo_rotation_q = TRANS.localRotation;
			memo_rotation_v = TRANS.localEulerAngles;
			
			gMenu.gunPositions[gMenu.for_gun_id].gun_model.SetActive(true);
			
			// Input handling starts only 0.42 s after the model is shown.
			yield return new WaitForSeconds(0.42f);
			preview_enabled =true;		
			
		}
		
	}
	
	/// <summary>
	/// Fades the selected card sprite out at one alpha unit per second, so it takes about one
	/// second.
	/// </summary>
	public virtual IEnumerator RemoveSpriteAlpha(){

		float alpha = 1f;
		SpriteRenderer spr = (SpriteRenderer) gMenu.gunPositions[gMenu.for_gun_id].gun_sprite.GetComponent(typeof(SpriteRenderer));
		while(alpha > 0.0f){
			alpha = alpha - (1f * Time.deltaTime);
			spr.color = new Color(spr.color.r,spr.color.g,spr.color.b, alpha); // whatever alpha is 
			yield return null;
		}
	}
	
	public virtual IEnumerator RemoveSpriteAlpha(int gunid){
		
		float alpha = 1.0f;
		SpriteRenderer spr = (SpriteRenderer) gMenu.gunPositions[gunid].gun_sprite.GetComponent(typeof(SpriteRenderer));
		while(alpha > 0.0f){
			alpha = alpha - (1f * Time.deltaTime);
			spr.color = new Color(spr.color.r,spr.color.g,spr.color.b, alpha); // whatever alpha is 
			
			// The model is shown once the sprite drops to 0.7 alpha, about 0.3 s in, so the two
			// overlap during the fade.
			if(spr.color.a <= 0.7f){
				gMenu.gunPositions[gunid].gun_model.SetActive(true);
			}
			
			yield return null;
		}
	}
	
	public virtual IEnumerator AddSpriteAlpha(){
		SpriteRenderer spr = (SpriteRenderer) gMenu.gunPositions[gMenu.for_gun_id].gun_sprite.GetComponent(typeof(SpriteRenderer));
		
		float alpha = 0f;
		while(alpha < 1.0f){
			alpha = alpha + (1f * Time.deltaTime);
			spr.color = new Color(spr.color.r,spr.color.g,spr.color.b, alpha); // whatever alpha is 
			yield return null;
		}
	}
	
	/// <summary>
	/// Fades the card back in over about one second; once alpha reaches 0.5 the model is hidden
	/// again.
	/// </summary>
	public virtual IEnumerator AddSpriteAlpha(int gunid){
		SpriteRenderer spr = (SpriteRenderer) gMenu.gunPositions[gunid].gun_sprite.GetComponent(typeof(SpriteRenderer));
		
		float alpha = 0f;
		while(alpha < 1.0f){
			alpha = alpha + (1f * Time.deltaTime);
			spr.color = new Color(spr.color.r,spr.color.g,spr.color.b, alpha); // whatever alpha is 
			
			if(spr.color.a >= 0.5f){
				gMenu.gunPositions[gunid].gun_model.SetActive(false);
			}
			
			yield return null;
		}
	}
	
	
	public virtual void Deactivate3D(){
	}
	
	/// <summary>
	/// Position interpolates from the starting pose over about one second. Rotation interpolates
	/// from the current rotation each frame, so it eases in and arrives earlier.
	/// </summary>
	public virtual IEnumerator ReturnGunToInitialPosition(){
		Transform TRANS = gMenu.gunPositions[gMenu.for_gun_id].gun_model.transform;
		float i = 0f;
		Vector3 frompos = TRANS.parent.transform.localPosition;
		while(i < 1.0f){
			i = i + (1f * Time.deltaTime);
			TRANS.parent.transform.localPosition = Vector3.Lerp(frompos,memo_position,i);
			TRANS.localRotation = Quaternion.Lerp(TRANS.localRotation,memo_rotation_q,i);
			yield return null;
		}
		
		// Snaps to the exact recorded pose, since the final interpolation step may stop short of
		// it.
		TRANS.parent.transform.localPosition = memo_position;
		TRANS.localRotation = memo_rotation_q;
		
		// if this gets moved, you gotta fix the c_box rotation 
		
		
		yield return new WaitForSeconds(0.33f);
		preview_enabled = false;
		
	}
	
	/// <summary>
	/// Uses the shared memo pose even though gunid picks the model, then starts hiding the gun card
	/// and re-enables pelletTrigger. Unlike the overload without arguments, it ends the preview
	/// without the 0.33 s wait.
	/// </summary>
	public virtual IEnumerator ReturnGunToInitialPosition(int gunid){
		Transform TRANS = gMenu.gunPositions[gunid].gun_model.transform;
		float i = 0f;
		Vector3 frompos = TRANS.parent.transform.localPosition;
		while(i < 1.0f){
			i = i + (1f * Time.deltaTime);
			TRANS.parent.transform.localPosition = Vector3.Lerp(frompos,memo_position,i);
			TRANS.localRotation = Quaternion.Lerp(TRANS.localRotation,memo_rotation_q,i);
			yield return null;
		}
		
		TRANS.parent.transform.localPosition = memo_position;
		TRANS.localRotation = memo_rotation_q;
		
		// hide gun card
		StartCoroutine(gMenu.HideGuncard(gunid));
		
		// re-enable collider pellet trigger
		pelletTrigger.enabled = true;
		Debug.Log("re-enabling pellet trigger bro!");
		
		// if this gets moved, you gotta fix the c_box rotation 
		
		
		preview_enabled = false;
		
	}
	
	
	
	// MOBILE VERSION OF PREVIEW VIEWER --------
	private float horozontalSpeed = 0.5f;
	private float verticalSpeed   = 0.25f;
	private float h;
	private float v;
	/// <summary>
	/// One finger rotates the model around the world up axis and world x axis. Two fingers move the
	/// parent using only the first touch's delta.
	/// </summary>
	public virtual void MobileViewerControls(){
		Transform TRANS = gMenu.gunPositions[gMenu.for_gun_id].gun_model.transform;
		if(Input.touchCount==1)
		{
			//Get touch data    
			Touch touch=Input.GetTouch(0);    
			//Check if there is any phase change in touch   
			if(touch.phase == TouchPhase.Moved)   
			{   
				h = horozontalSpeed * touch.deltaPosition.x;
				TRANS.Rotate(0, -h, 0,Space.World);
				v = verticalSpeed * touch.deltaPosition.y;  
				TRANS.Rotate(-v, 0, 0,Space.World);
				
			}   
		}else if (Input.touchCount == 2){
			//Get touch data    
			Touch touch=Input.GetTouch(0);    
			//Check if there is any phase change in touch   
			if(touch.phase == TouchPhase.Moved)   
			{   
				h = horozontalSpeed * touch.deltaPosition.x;
				// Translation is scaled by 0.05. For example, a 20 px horizontal drag gives h 10
				// and moves the parent 0.5 units, before the clamp to memo_position ± limit_mov.
				TRANS.parent.transform.Translate(h*0.05f, 0 ,0,Space.World );
				
				v = verticalSpeed * touch.deltaPosition.y;  
				TRANS.parent.transform.Translate(0, v*0.05f, 0,Space.World );
				
				
				float med = Mathf.Clamp(TRANS.parent.transform.localPosition.x,memo_position.x-limit_mov.x,memo_position.x+limit_mov.x);
				Vector3 tmp2 = TRANS.parent.transform.localPosition;
				tmp2.x = med;
				TRANS.parent.transform.localPosition = tmp2;
			
			
				float med2 = Mathf.Clamp(TRANS.parent.transform.localPosition.y,memo_position.y-limit_mov.y,memo_position.y+limit_mov.y);
				Vector3 tmp4 = TRANS.parent.transform.localPosition;
				tmp4.y = med2;
				TRANS.parent.transform.localPosition = tmp4;
			
			}  
		}
	}
	
	
	
	
	
	
}
