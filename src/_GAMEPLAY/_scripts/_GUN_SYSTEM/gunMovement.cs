/*
 * Runs one aiming round for the slave gun. StartGunSetup remembers the target's rest position.
 * GOandStartMovements builds a scatt sway curve whose variation shrinks as the master gun's level
 * rises, starts the blink and trigger coroutines and the air countdown, and sets CANMOVE. While
 * CANMOVE is true, Update samples the curve to move target_look and aims the gun at it plus
 * targetOffset. A shot, running out of air or StopAndTryAgain clears CANMOVE; a fired shot is
 * reported to the gamemaster and the monitor, and a pellet is deducted and posted to the server.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class gunMovement : MonoBehaviour {

	public gamemaster GM;
	public gunTrigger GT;
	public nishanTreptaj treptaj;
	public Transform bar;
	public SpriteRenderer bar_sprite;

	public Transform target_look;
	public Transform target_point;
	public Transform target_offseter;

	public float TRIGGER_sensitivity = 2.5f;
	private Vector3 init_pos;
	bool moving_x, moving_y;

	public float speed=3;
	public SpriteRenderer[] target_versions;
	public int choosenVersion;
	public int assignedVersion;

	public bool showSCATT = true;

	/// <summary>
	/// airHold drains by STAMINA per second from max_airHold; with the defaults of 30 and 3, a
	/// round lasts about 10 seconds.
	/// </summary>
	public float airHold;
	public float airPercent;
	public float max_airHold = 30;
	public float STAMINA=3;

	//set up gun with scatt pattern protocols
	public List<Vector3> recordedMovement;
	/// <summary>
	/// Seconds between scatt samples; at the default of 0.1, the 1001-sample limit covers about 100
	/// seconds.
	/// </summary>
	public float recordFrequency=0.1f;
	public float trackedTime;
	public bool 	useSCATT_Recording=true;

	public bool CANMOVE;
	public TextMesh targetTextMesh;


  public Transform shootViewCam;
  public GameObject triggerViewCam;

  /// <summary>
  /// World position of target_look captured in StartGunSetup; SetNullTarget returns the target to
  /// it, and goSHOOT measures from it.
  /// </summary>
  Vector3 target_look_null=Vector3.zero;

  /// <summary>
  /// Pose saved by MemoriseGunTransforms, stored as local Euler angles but a world position, and
  /// restored the same way by ReturnTransforms.
  /// </summary>
  Vector3 upamtiRotaciju;
  Vector3 upamtiTransform;

  public Vector2 targetOffset = Vector2.zero;

  /// <summary>
  /// Local x/y that ZeroGunPosition places the gun at; z is left as it is.
  /// </summary>
  public Vector2 gunOffset = new Vector2(0, -0.3811302f);

  public string[] movementViews = new string[]{"REF", "STAT", "PLR", "ACT", "DEV"};
  public int choosenView = 0;

  public bool MONITORING = false;

  public bool EXHAUST_AIR=true;

  public SpriteRenderer shootMonitoMarker;

  public SCATT scatt = new SCATT();
  public bool generate_neurosis = false;

  public float guntimer;

  /// <summary>
  /// Seconds between the closing blink starting and the shot being registered.
  /// </summary>
  public float shot_delay = 0;


  public aircolors air_color = new aircolors();

  public Color base_bar_color;

  public List<float> recordedDistraction;

public List<recordeddot> recordedMonitor =new List<recordeddot>();
public float monitor_frequency=0.05f;
public float monitor_time;

public float distractionSmooth = 0.0f;


  public bool cap_monitor = false;

  public float scattMultiply= 50.0f;

  public Vector3 shot_position;
  public Quaternion shot_rotation;


  //shooting influence variable
  float shot_variable=0.1f;

  //----------------------
  //INIT
  //------------------
  public virtual void  Start (){
    // ColoriseAIR_bar tints this renderer, so Start must run before the air countdown begins.
    bar_sprite = (SpriteRenderer)bar.gameObject.GetComponent(typeof(SpriteRenderer));

  }


  public virtual void  StartGunSetup (){
		Dbg("setting gun started...");

    CANMOVE = false;


		targetTextMesh.text = SetPelletsCountOnDisplay();
    target_look_null = target_look.position;

    init_pos = new Vector3(target_point.localPosition.x, target_point.localPosition.y, target_point.localPosition.z);


		Dbg("gun setup DONE...");
		// The gamemaster setup runs only after this gun's pellet display and target rest point are
		// ready.
		GM.Setup_GAMEMASTER();
  }

	public virtual void  SetNullTarget (){
		Debug.Log("setting target to null position");
    target_look.position = target_look_null;
	}

	public virtual string SetPelletsCountOnDisplay(){
			// The label comes from the language table; with 10 player pellets and 5 daily pellets,
			// the second line reads 15.
			string pellet_label = "<size=13>" + SWC_LangSet.instance.Current["GAME"]["main game"]["Monitor"]["15"]+ "</size>";
			string ret = pellet_label + "\n" + (GM.persist.savefile.PLAYER_PELLETS + GM.persist.savefile.DAILY_PELLETS) ;
			return ret;
	}


  public virtual void  GOandStartMovements (){

		treptaj.SetClosed();
		Dbg ("starting gun movements");
    Debug.Log("gun movements start");

    //memoraj current rot and pos (used in scatt)
    MemoriseGunTransforms();

		//set scatt by RifleLevelStrength
		float RLS = GM.master_gun_base.GetGunLevelStrength();
		// Mathf.Lerp clamps RLS: level 0 gives a variation of 1, level 7 (0.7) gives 1 - 0.6*0.7 =
		// 0.58, and level 10 or higher gives 0.4.
		scatt.variation = Mathf.Lerp(1f, 0.4f, RLS);
		Debug.Log("scatt by strength generated= " + RLS + " and variation is: " + scatt.variation);


    scatt.generate(false);
    CANMOVE = false;

    triggerViewCam.SetActive(true);
    shootMonitoMarker.enabled = true;

    StartCoroutine(treptaj.DoOpeningAnimation());      //openning animation
    StartCoroutine(GT.SetStart());                     //trigger setUp start


		//start scatt time
		//---------
		guntimer = Time.time;
		//---------

		CANMOVE = true;


    // The air countdown runs only with EXHAUST_AIR set; otherwise the round lasts until a shot or
    // StopAndTryAgain.
    if(EXHAUST_AIR)
    StartCoroutine(StartTickingAir());




     //start scatt recording
			trackedTime = Time.time;

  }


//----------------------
//Gun movements
//------------------


public virtual void MemoriseGunTransforms()
{
  upamtiRotaciju = transform.localEulerAngles;
  upamtiTransform = transform.position;
}
public virtual void ReturnTransforms()
{
  transform.localEulerAngles = upamtiRotaciju;
  transform.position = upamtiTransform;
}

public virtual void ZeroGunPosition()
{
  Vector3 gunpos = transform.localPosition;

  gunpos.x = gunOffset.x;
  gunpos.y = gunOffset.y;

  //no z offset...

  transform.localPosition = gunpos;
}

public virtual void LookAtTargetWithOffset()
{
    Vector3 target_with_offset = new Vector3(target_look.transform.position.x+targetOffset.x, target_look.transform.position.y+targetOffset.y, target_look.transform.position.z);
    transform.LookAt(target_with_offset);
}




/// <summary>
/// Resets the air to full each round, then on every frame drains it, scales the bar's x to the
/// remaining fraction and recolours the bar. Clearing CANMOVE breaks the loop early; EmptyLungs
/// then receives false and does nothing, so only a round that ran out of air while still moving is
/// ended here.
/// </summary>
public virtual IEnumerator   StartTickingAir (){
  //fool the class
  airHold = max_airHold;
  while(airHold>0)
  {
		//dirty way to brake instantly
		if(!CANMOVE)
			break;

    airHold -= STAMINA *Time.deltaTime;


		//ok
		float val = airHold / max_airHold;
		Vector3 scal = bar.transform.localScale;
		scal.x =  val;
		bar.transform.localScale = scal;

    airPercent = airHold/max_airHold;

    ColoriseAIR_bar(airPercent);




    yield return null;
  }
    EmptyLungs(CANMOVE);
}
/// <summary>
/// Above mid_p, it blends ful toward mid by (1-prc)/mid_p; otherwise it blends mid toward low by
/// (0.5-prc)/mid_p. With mid_p 0.5, prc 0.75 and prc 0.25 each land halfway through their pair, and
/// Color.Lerp clamps the factor.
/// </summary>
public virtual void ColoriseAIR_bar(float prc)
{
  float the_prc = 0.0f;
  float p1 = (1.0f-prc);
  float p2 = (0.5f-prc);
  if(prc>air_color.mid_p)
  {
    the_prc = p1/air_color.mid_p;
    base_bar_color  = Color.Lerp(air_color.ful,air_color.mid,the_prc);
  }
  else
  {
    the_prc = p2/air_color.mid_p;
    base_bar_color  = Color.Lerp(air_color.mid,air_color.low,the_prc);
  }
  bar_sprite.color = base_bar_color;
}

/// <summary>
/// Ends the round without a shot: it resets the trigger, stops recording, restores the saved gun
/// pose, hides the pointer and asks the gamemaster to leave shooting mode.
/// </summary>
public virtual void EmptyLungs(bool go)
{
	if(go)
	{
		//free gun from holder
		airHold = 0;
		//trigger just make settings for trigger
		GT.ResetTrigger();
		useSCATT_Recording = false;
		ReturnTransforms();

		//hide pointer
		GM.GAME_MONITOR.HidePointer();

		ReturnToSetup();
		CANMOVE = false;
	}
}
 /// <summary>
 /// Toggles the TrailRenderer on target_offseter and keeps showSCATT in step with it; that object
 /// must carry a TrailRenderer.
 /// </summary>
 public virtual void SwitchScattVisibility() {
		TrailRenderer scat = (TrailRenderer)target_offseter.gameObject.GetComponent(typeof(TrailRenderer));
		if(scat.enabled)
		{
			 scat.enabled = false;
			showSCATT = false;
		}else
		{
			 scat.enabled = true;
			 showSCATT = true;
		}
}

public virtual void  DisableAllTargeters (){

}
public virtual void  EnableTargeter ( int id  ){
}

public virtual void  Update (){
if(assignedVersion != choosenVersion){
  DisableAllTargeters();
  EnableTargeter(choosenVersion);
}

if(MONITORING)
{
	DoMonitoringRecordment();
}


if(CANMOVE ==true)
     PlaySCATT();

}

//MAN! ------------------------only update functions under this line!!!


public virtual void PlaySCATT(){

			scatt.play_time = Time.time;
      // The curves are sampled at the seconds elapsed since guntimer times play_speed, so 2 s into
      // the round at play_speed 0.5 samples time 1. Only x and y change; z keeps the target's
      // depth.
      float timmer = Time.time -guntimer;
      float scattPos = scatt.play_position;
      float multi = 1; //debugging

      Vector3 lookpos = target_look.position;
      lookpos.x = scatt.x.Evaluate(timmer*scatt.play_speed)*multi;
      lookpos.y = scatt.y.Evaluate(timmer*scatt.play_speed)*multi;

      target_look.position = lookpos;
			// Aim is refreshed after the target moves in the same frame, so the gun follows the
			// sway.
			LookAtTargetWithOffset();
}
/// <summary>
/// Every monitor_frequency seconds while CANMOVE is true, appends the target's local x/y as a dot,
/// but only while recordedDistraction holds fewer than 1001 entries. With cap_monitor set, the
/// oldest dot is dropped first, so the list keeps its length.
/// </summary>
public virtual void DoMonitoringRecordment()
{
  //cap at 100 marks
  if(Time.time - monitor_time > monitor_frequency && CANMOVE == true)
  {
    monitor_time = Time.time;
    if(recordedDistraction.Count <1001)
    {
						if(!cap_monitor)
			      		recordedMonitor.Add(new recordeddot());
						else
						{
						 recordedMonitor.RemoveAt(0);
						 recordedMonitor.Add(new recordeddot());
						}
						recordedMonitor[recordedMonitor.Count-1].x = target_look.transform.localPosition.x;
        		recordedMonitor[recordedMonitor.Count-1].y = target_look.transform.localPosition.y ;
        		recordedMonitor[recordedMonitor.Count-1].f = recordedMonitor[recordedMonitor.Count-1].f+1;
    }
    else
    {

    }
  }
}




/// <summary>
/// Recording is driven through this method rather than from Update, and it stops once
/// useSCATT_Recording is cleared.
/// </summary>
public virtual void MainGunUpdater(){
    if(useSCATT_Recording)
      SCATT_Recording();
}
/// <summary>
/// Samples the target's world position every recordFrequency seconds; after 1001 samples, the next
/// tick switches recording off. Each sample also resets trackedTime, which goSHOOT later reads.
/// </summary>
public virtual void SCATT_Recording(){
  		//scatt regeneration data
			if(Time.time - trackedTime >   recordFrequency)
			{
				trackedTime = Time.time;
				if(recordedMovement.Count <1001)
				{
   				recordedMovement.Add(target_look.position);
					Dbg("snap pos: " + target_look.position);
				}else
				{
					useSCATT_Recording = false;
				}

			}

}


/// <summary>
/// An issue near 1 means little offset: each axis moves by shot_variable*(1-issue) in a random
/// direction, five chances in ten each way. For example, an issue of 0.6 shifts x and y by 0.04
/// each.
/// </summary>
public virtual void SHOOT(float issue)
{
    CANMOVE = false;

    //directon decider
    int xn = UnityEngine.Random.Range(0, 10);
    int yn = UnityEngine.Random.Range(0, 10);

    Vector3 scr = target_look.position;


    if(xn>=5)
        scr.x += (shot_variable*(1-issue));
    else
        scr.x -= (shot_variable*(1-issue));

    if(yn>=5)
        scr.y += (shot_variable*(1-issue));
    else
        scr.y -= (shot_variable*(1-issue));

    target_look.position = scr;
    Debug.Log("shot made with ISSUE: " + (1-issue));
    StartCoroutine(goSHOOT());

}
//debugger
    public void SHOOT() {

        StartCoroutine(goSHOOT());
    }
    /// <summary>
    /// Recentres target_offseter on x and y, keeping z, then fires without the random offset.
    /// </summary>
    public void DebugShoot(float shotValue)
    {
        target_offseter.position = new Vector3(0,0,target_offseter.position.z);
        SHOOT();
    }


/// <summary>
/// The shot position is read from target_offseter before the delay, so sway during the closing
/// blink does not change it. retajm is the time since the last scatt sample, or since the round
/// started if no sample was taken.
/// </summary>
public virtual IEnumerator  goSHOOT ( ){

    CANMOVE = false;

		//take shot position
      shot_position = target_offseter.position;

    Debug.Log("a shot has been FIRED!");


    StartCoroutine(treptaj.DoClosingAnimation());


      yield return new WaitForSeconds(shot_delay);


					//DIST -------
		float dst = Vector3.Distance(target_look_null, shot_position);
		float retajm = Time.time - trackedTime;

    triggerViewCam.SetActive(false);

		StartCoroutine(GM.Set_SHOT_MADE());
    StartCoroutine(GM.GAME_MONITOR.RegisterShot(shot_position, shot_rotation, retajm));
    shootMonitoMarker.enabled = false;

  		TakePelletFromONLINE();
}

/// <summary>
/// Used when no pellet is available: plays the closing blink, leaves shooting mode and uses
/// SendMessage to ask the gamemaster object to show the put_pellets question.
/// </summary>
public virtual IEnumerator  NoPelletSHOOT ( ){

    CANMOVE = false;
    StartCoroutine(treptaj.DoClosingAnimation());
      yield return new WaitForSeconds(shot_delay);
      triggerViewCam.SetActive(false);
		StartCoroutine(GM.StopSHOOTINGmode());
		GM.GAME_MONITOR.HidePointer();
    GM.SendMessage("ShowQuestion", "put_pellets");
}


/// <summary>
/// Acts only when the gamemaster allows taking pellets: it deducts one pellet locally, builds the
/// request JSON from the server and save data, refreshes the count display, then posts the request.
/// </summary>
public virtual void TakePelletFromONLINE(){
		if(GM.PELLETS_take)
		{
			////TAKE Pellet here!!!
			Debug.Log("--------> TAKE PELLET ONLINE");
			//subtract damn ball
			GM.TakePelletMechanism(1);
      /*
       * new LOCAL json parsing
       */

			string json = GM.persist.prase.ComposePelletTake(GM.persist.server, GM.persist.savefile);


			Debug.Log("taking JSON:\n" + json);


				targetTextMesh.text = SetPelletsCountOnDisplay().ToString();

				StartCoroutine(DO_TakePelletFromONLINE(json));
		}else
		{
			Debug.Log("--------> DO NOT! ... TAKE PELLET ONLINE");
		}
}
    /// <summary>
    /// POSTs the JSON as the form field UNITY_json to the server URL plus the do_action path; the
    /// save file is written whether or not the request fails.
    /// </summary>
    public virtual IEnumerator DO_TakePelletFromONLINE(string json)
    {
        Debug.Log("trying to take pellet online ");
        Debug.Log("" + json);
        WWWForm form = new WWWForm();
        form.AddField("UNITY_json", json);

				string takePelletPath = GM.persist.server.GetMePath("do_action");

				string URL_takePellet = GM.persist.server.serverURL + takePelletPath;

        WWW w = new WWW(URL_takePellet, form);

        yield return w;
        if (w.error != null)
        {
            Debug.Log("SERVER ERROR!!!: " + w.error);
						GM.persist.savefile.SaveGAMESTUFF();

        }
        else
        {
            Debug.Log("SERVER RETURNED (take pellet action): " + w.text);
            Debug.Log("save taking pellet locally too!");
					 GM.persist.savefile.SaveGAMESTUFF();
        }
    }

/// <summary>
/// Stops movement and recording, then returns to setup after one second.
/// </summary>
public virtual IEnumerator StopAndTryAgain (){
  CANMOVE = false;
  useSCATT_Recording = false;
  yield return new WaitForSeconds(1.0f);
  ReturnToSetup();
}

/// <summary>
/// Leaving shooting mode is delegated to the gamemaster's StopSHOOTINGmode coroutine.
/// </summary>
public virtual void ReturnToSetup(){
  Debug.Log("WARNING ---- should return to setup here now!!!");
  StartCoroutine(GM.StopSHOOTINGmode());

}

    public virtual void Dbg( string str )
	{
		Debug.Log("<color=orange>gunMovement: </color>" +  str);
	}

}
