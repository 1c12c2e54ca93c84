/*
 * Drives the on-screen trigger. A press whose ray hits a collider records the start point in
 * viewport coordinates. While movable, each frame samples the drag, and if the press started high
 * enough, CoreCalculation moves the button, fills the measure bar and rotates the gun's trigger.
 * Dragging past the fire line calls MakeBang, which fires through gunMove when a pellet is loaded
 * and pellets remain, or plays the empty shot otherwise. Holding the bar at 90% or more starts a
 * steadiness timer, and CANMOVE blocks presses for a second after a shot.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class gunTrigger : MonoBehaviour {

	
	
	public gamemaster GM;
	public gunMovement gunMove;
	public gunBase GB;
	/// <summary>
	/// True from an accepted press until ResetTrigger. While false, Update collapses the bar and
	/// rests the trigger at its minimum rotation.
	/// </summary>
	private bool movable;
	/// <summary>
	/// Viewport y of the first touch; drag distance is measured downward from it.
	/// </summary>
	private float positionFloat;
	private Vector3 started_touch_position;
	private Vector3 dragged_touch_position;
	//TRIGGER ELEMENTS
	public AudioSource triggerSound;
	public float rotationAmmount;
	public GameObject actualTrigger;
	
	public bool CANMOVE;
	public Camera kamera;
	public trigcol trigger_color = new trigcol();
	public areja area = new areja();
	
	public anim_buttonTrigger animButton;
	public Transform trigger_button;
	private Vector3 trigger_button_pos;
	/// <summary>
	/// Set only when the first touch lands at or above area.ok_click, so lower presses never move
	/// the trigger.
	/// </summary>
	private bool trigger_calculations_enabled;
	private float ammount_trigger_moved;
	
	public anim_button backButton;
	
	public bool make_bang;
	public Transform measureBarObject;
	/// <summary>
	/// Measure bar x scale at 100% fill; the actual scale is this value times area.perc.
	/// </summary>
	public float measureBarObject_defSize = 0.28f;
	public SpriteRenderer measureBarSprite;
	
	public float trigger_timer;
	public float trigger_reTimer;
	public float trigger_speed;
	public float trigger_speed_accuracy = 3f;
	public bool started_error_timing;
	public float error_timing_time;
	public float error_waiting;
	/// <summary>
	/// Seconds the bar must stay at 90% or more before a shot counts as steady.
	/// </summary>
	public float error_waiting_time = 1.5f;
	
	public Vector3 lastPosition;

	
	/// <summary>
	/// Must run before use. It caches the button's rest position, which CoreCalculation and
	/// MarkButtonUnClicked offset from, and enables presses; the buttons appear one second later.
	/// </summary>
	public virtual IEnumerator SetStart(){
		trigger_button_pos = trigger_button.position;
		trigger_calculations_enabled = false;
		
		Debug.Log("setting up trigger for shooting");
		this.GetComponent<Renderer>().sharedMaterial.color = trigger_color.idl;
		movable = false;
		CANMOVE = true;
		yield return new WaitForSeconds(1);
		animButton.ShowButton();
		StartCoroutine(backButton.ShowUI());
	}
	
	
	// Update is called once per frame
	public virtual  void Update () {

		
		if(movable){
			// A zero start means the press missed every collider or was already reset, so the
			// trigger is released instead of dragged.
			if (started_touch_position != Vector3.zero){
				RegisterDragTouch();
			} else {
				ResetTrigger();
				
			}
			
			if(trigger_calculations_enabled){
				CoreCalculation();
			}
		} else {
			
			Vector3 ssc = measureBarObject.localScale;
			ssc.x = 0.001f;
			measureBarObject.localScale = ssc;
			area.perc = 0;
			
			Vector3 mDir = GB.trigger_ob.transform.localEulerAngles;
			mDir.z = (GB.trigger_minRot + 0);
			GB.trigger_ob.transform.localEulerAngles = mDir;
		}
		
	}
	
	void LateUpdate(){
		if(started_error_timing){
			// error_waiting counts the seconds since the bar first reached 90%; CoreCalculation
			// zeroes it when the fill drops.
			error_waiting =  Time.time - error_timing_time;
			
		}
	}
	
	public virtual void CoreCalculation(){
		
		
		//calculate trigger go through

		ammount_trigger_moved = positionFloat - dragged_touch_position.y;
		// Drag distance is the start y minus the current y, and it is positive when the finger
		// moves down. For example, a start of 0.50 and a current 0.44 give 0.06.
		if(ammount_trigger_moved > 0){

			Vector3 tbp = trigger_button.position;
			tbp.y = trigger_button_pos.y - ammount_trigger_moved;
			trigger_button.position = tbp;
			
			// Fire line: area.triger shifted by how far the start lay below area.start. For
			// example, triger 0.3, start 0.6 and a first touch of 0.5 give 0.2, so the shot fires
			// once the finger drops under viewport y 0.2.
			float triggS = (area.triger - (area.start - positionFloat));
			if(dragged_touch_position.y < triggS && make_bang){
				StartCoroutine(MakeBang());
			} 
			
			if(dragged_touch_position.y != 0 ){
				


				
				float tscl = Mathf.Abs(dragged_touch_position.y);

					
					
					// 0.12 viewport units of travel count as full fill, so the 0.06 drag gives
					// 0.5. The value is not clamped and can exceed 1.
					area.perc = ammount_trigger_moved / 0.12f;
				
					Vector3 measureBarObject_localScale = measureBarObject.localScale;
					measureBarObject_localScale.x = (measureBarObject_defSize * area.perc);
					measureBarObject.localScale = measureBarObject_localScale;

					// At 90% fill the bar takes the active color and the timer starts once;
					// dropping below that resets it.
					if(area.perc >= 0.9f){
					
					float mera = error_waiting / error_waiting_time;
					
					mera = Mathf.Clamp(mera,0,1);
					
					measureBarSprite.color = trigger_color.act;
						
						if(!started_error_timing){
							error_timing_time = Time.time;
							started_error_timing = true;
						}
						
					} else {
						measureBarSprite.color = Color.white;
						error_waiting = 0;
						started_error_timing = false;
					}
			} 
		} else {
			//time reset
			error_timing_time = 0;
			
			Vector3 ssc = measureBarObject.localScale;
			ssc.x = 0.001f;
			measureBarObject.localScale = ssc;
		}
				// Rotation is trigger_maxRot scaled by the fill; 0.5 fill gives half the maximum.
				Vector3 mDir = GB.trigger_ob.transform.localEulerAngles;
				mDir.z = (GB.trigger_maxRot * area.perc);
				GB.trigger_ob.transform.localEulerAngles = mDir;
		
		//calculate trigger speed
		
	
		
		              float distance_moved = (lastPosition-dragged_touch_position).magnitude;
              // Speed is the viewport distance moved since the previous frame, per second;
              // lastPosition carries the sample across frames.
              float speedMagnitude = distance_moved / Time.deltaTime;
              trigger_speed = speedMagnitude;
			  lastPosition = dragged_touch_position;
	}
	
	
	public virtual IEnumerator MakeBang(){
		
		
		
		if(GM.gun_has_pellet){
			
				// Clearing movable and the drag stops CoreCalculation, so one pull fires only
				// once.
				ResetTrigger();
				// Pull duration measured from the moment MarkButtonClicked accepted the press.
				trigger_timer = Time.time - trigger_reTimer;
				if(gunMove.GM.PELLETS_to_spend > 0){
					

					StartCoroutine(ManifestShot());
				}
			

		} else {
			
		
			ResetTrigger();
			trigger_timer = Time.time - trigger_reTimer;
			
			CANMOVE = false;
			movable = false;
			
			StartCoroutine(gunMove.NoPelletSHOOT());
			yield return new WaitForSeconds(1);
			CANMOVE = true;
		}
			
	}
	
	public virtual IEnumerator ManifestShot(){
			
			float time_percente = 0;
			CANMOVE = false;
			movable = false;
			
			gunMove.GM.PELLETS_to_spend--;
			
			// A short hold yields an error fraction, e.g. 0.6 s of 1.5 s gives 0.4 passed to
			// SHOOT, and the bad-triggering question is shown.
			if(error_waiting < error_waiting_time){
			
				time_percente = error_waiting / error_waiting_time;
				Debug.Log("=======> shot too fast, error to shot applied="+time_percente+" from:"+error_waiting);
				
					gunMove.SHOOT(time_percente);
				questionare.instance.ShowQuestion("bad_triggering");
			} else {
					gunMove.SHOOT();
			}
			triggerSound.Play();
			yield return new WaitForSeconds(1);
			CANMOVE = true;
	
	}
	
	public virtual void RegisterFirstTouch(){
			
				RaycastHit rayHit = new RaycastHit();
				Ray ray = kamera.ScreenPointToRay(Input.mousePosition);
				
				if(Physics.Raycast(ray, out rayHit)){
					started_touch_position = kamera.ScreenToViewportPoint (Input.mousePosition);
					// x and z come from the hit object, with x offset by 0.27; only y stays in
					// viewport space.
					started_touch_position.x = rayHit.transform.position.x-0.27f;
					started_touch_position.z = rayHit.transform.position.z;
					
					positionFloat = started_touch_position.y;

					MarkButtonClicked();
				}
				
	}
	
	public virtual void MarkButtonClicked(){
		// Presses below area.ok_click still set movable but never enable the calculation.
		if(positionFloat >= area.ok_click){
		
					
					//pressed... lets rock....
					animButton.ShowButtonOver();
					trigger_calculations_enabled = true;
					
					trigger_reTimer = Time.time;
					
					started_error_timing = false;
					
				
		}
	}
	
	public virtual void MarkButtonUnClicked(){
		// Acts only while the button shows as pressed, returning it to its cached rest position.
		if(animButton.clicked){
			animButton.ShowButtonExit();
			trigger_calculations_enabled = false;
			
			
			Vector3 tbp = trigger_button.position;
			tbp.y = trigger_button_pos.y;
			trigger_button.position = tbp;
		}
	}
	
	
	
	public virtual void RegisterDragTouch(){
	
				RaycastHit rayHit = new RaycastHit();
				Ray ray = kamera.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray, out rayHit)){
					dragged_touch_position = kamera.ScreenToViewportPoint (Input.mousePosition);
					dragged_touch_position.x = rayHit.transform.position.x;
					dragged_touch_position.z = rayHit.transform.position.z;
				}
		
	}
	
	
	// CLICK TRIGGERS 
	
	
	public virtual void OnMouseDown(){
		
		Debug.Log("gunTrigger.OnMouseDown()");
		
		if(CANMOVE){
			// The start is registered only on the first press of a pull.
			if(!movable){
				this.GetComponent<Renderer>().sharedMaterial.color = trigger_color.act;
				RegisterFirstTouch();

				movable = true;
			}
			this.GetComponent<Renderer>().sharedMaterial.color = trigger_color.ovr;
		}
	}
	
	public virtual void OnMouseUp(){
		
		Debug.Log("gunTrigger.OnMouseUp()");
		ResetTrigger();
	}
	
	public virtual void ResetTrigger(){
		Debug.Log("reset trigger positions and rotations");
		
		started_error_timing = false;
		
		MarkButtonUnClicked();
		this.GetComponent<Renderer>().sharedMaterial.color = trigger_color.idl;
		// Zeroing the start tells Update that the drag has ended.
		started_touch_position = Vector2.zero;
		dragged_touch_position = Vector2.zero;
		movable = false;
	}
}
