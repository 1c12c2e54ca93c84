/*
 * Drives the in-game score monitor for a shooting session. Start stores this component in the
 * static instance and calls Reset, which clears shots, slots and labels. Each shot goes through
 * RegisterShot, or RegisterFakeShots in debug builds, which appends an sreg to shotRegister,
 * spawns a hit marker and calls ShowSlot. ShowSlot parses the score and updates the overall total
 * in GM.MATCH_SCORE and the two ten-shot series. LateUpdate runs the match clock, ends a timed
 * game when time runs out, and judges the current task against every recorded score.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class monitorRegister : MonoBehaviour 
{

	public static monitorRegister instance;

	public gamemaster GM;

	public gunMovement gun_movement;
	public Transform gunpoint;
	public Transform pinpoint;
	public GameObject showPoint;
	public bool 	  trackGunpoint;
	public GameObject pointObject;
	public TextMesh   shotsFired_info;
	public TextMesh   gameMode_info;

	public TextMesh overallScore;
	/// <summary>
	/// Scale factor applied to the x and y of gun positions to place markers and the pointer on the
	/// monitor; z comes from elsewhere.
	/// </summary>
	public float 	recalibrate;
	public metaposition metapos;

	public TextMesh monitor_playerName;
	public TextMesh monitor_gameMode;

	public TextMesh timedate_info;
	public TextMesh serie_one;
	public TextMesh serie_two;

	public GameObject rend_camera;
	public GameObject rend_camera2;

	public GameObject option_TRAINING;
	public GameObject option_preSHOOT;
	public GameObject option_SHOOT;

	public AudioSource applause_small;
	public AudioSource applause_medium;
	public AudioSource applause_big;

	public GameObject white_blitzPlane;

	/// <summary>
	/// One entry per shot in firing order. The list index is also the slot index, so slot needs at
	/// least as many entries as there are shots, or ShowSlot throws.
	/// </summary>
	public List<sreg> shotRegister;

	public sloo[] slot;
	public TextMesh event_time;

	public Camera camera_Monitor;

	public Transform monitorModel;
	public Transform transform_monitorTraining;
	public Transform transform_monitorTournament;

	void Start()
	{
		instance = this;
		Reset();
	}

	void LateUpdate()
	{
		if (GM.GAME_OVER) return;

		// event timer stuff
		float curTime = Time.time - GM.MATCH_TIME_SETUP;

		int minut = Mathf.FloorToInt (curTime / 60);
		int sekund = Mathf.FloorToInt (curTime - (minut * 60));

		event_time.text = string.Format ("{0:0}:{1:00}", minut, sekund);

		GM.MATCH_TIME.minute = minut;
		GM.MATCH_TIME.second = sekund;

		// automated END GAME
		if (!GM.IsTaskInProgress && IsTimedMatch && IsTimeRunOut())
		{
			Debug.Log ("End game, TIME is over!");
			
			GM.END_GAME();
		}

		if (GM.IsTaskInProgress)
		{
			// All scores go to the gamemaster's checks. Failure and time-out are tested before
			// success, so a task that times out ends without being saved as a success.
			float[] result = new float[shotRegister.Count];

			for (int i = 0; i < shotRegister.Count; ++i) {
				result[i] = shotRegister[i].SCORE;
			}

			if (IsTimeRunOut () || GM.IsCurrentTaskFailed(result))
			{
				GM.EndCurrentTask();
			}
			else if (GM.IsCurrentTaskSuccess(result))
			{
				GM.SaveCurrentTaskAsSuccess();
				GM.EndCurrentTask();
			}	
		}
	}

	public void Reset()
	{
		ResetShots();

		serie_one.text = string.Empty;
		serie_two.text = string.Empty;
		
		shotsFired_info.text = string.Empty;
		
		HideAllSlots();
		HidePointer();
		
		GetTimeDateValues();
		
		SetMonitorOptionButtons("practice");
		camera_Monitor.gameObject.SetActive(false);
		
		// These run after SetMonitorOptionButtons, so all three option objects end up hidden
		// whatever that call enabled.
		option_TRAINING.SetActive(false);
		option_preSHOOT.SetActive(false);
		option_SHOOT.SetActive(false);
		
		StartCoroutine(CaptureTextureFromMonitor());
	}
	
	// get time and date in unity then change on every restart
	public virtual void GetTimeDateValues()
	{

		// For qualify and finale, the server time already stored in persistence is kept. Every
		// other mode stamps the current UTC time on each reset.
		if (GM.persist.level.gamemode != "qualify" && GM.persist.level.gamemode != "finale")
		{
						GM.persist.server.server_dateTime = System.DateTime.UtcNow;
		}
		System.DateTime saa = GM.persist.server.server_dateTime;

		timedate_info.text = (saa.ToString ("MM/dd/yyyy") + " - " + saa.ToString ("HH:mm:ss"));

	}

	// basically it translates the available keywords we use for gamemodes in gameplay
	// but also extracts descriptive names

	public virtual void SetGameMonitor(persistence per)
	{
		// Needs a GameObject tagged LANGOO with an SWC_LangSet component; if FindWithTag returns
		// null, the next line throws.
		GameObject langoo = GameObject.FindWithTag("LANGOO");
		SWC_LangSet REFlang = (SWC_LangSet) langoo.GetComponent(typeof(SWC_LangSet));
		string mode = null;
		
		switch (per.level.gamemode)
		{
		
			case "qualify":
				mode = REFlang.GetQualificationTranslate();
				break;
			case "finale":
				mode = REFlang.GetFinaleTranslate();
				break;
			default:
				mode = per.level.gamemode;
				break;
		
		}
		
		monitor_playerName.text = per.savefile.PLAYER_NAME;
		monitor_gameMode.text =  (per.level.full_gamename + "\n" + mode);
	
		Debug.Log("setting <color=cyan>MONITOR</color> for " + per.level.full_gamename + " / " + mode + " mode");

		option_TRAINING.SetActive(true);
		
		// The monthly hall uses the tournament placement of the monitor and every other hall uses
		// the training one. Position, rotation and scale are copied as local values.
		if (per.level.dvorana == "monthly")
		{
			monitorModel.localPosition = transform_monitorTournament.localPosition;
			monitorModel.localRotation = transform_monitorTournament.localRotation;
			monitorModel.localScale = transform_monitorTournament.localScale;
		}
		else
		{
			monitorModel.localPosition = transform_monitorTraining.localPosition;
			monitorModel.localRotation = transform_monitorTraining.localRotation;
			monitorModel.localScale = transform_monitorTraining.localScale;
		}
	}
	
	public virtual void SetMonitorOptionButtons(string mod)
	{
		Debug.Log("setting <color=cyan>MONITOR</color> option buttons for " + mod + " mode");
		
		GameObject langoo = GameObject.FindWithTag("LANGOO");
		SWC_LangSet REFlang = (SWC_LangSet) langoo.GetComponent(typeof(SWC_LangSet));
		
		option_TRAINING.SetActive(false);
		
		// warmup and matched each enable one option object and show the monthly qualification
		// header. task and practice enable none. An unknown mode only logs an error, and
		// option_TRAINING stays off.
		switch (mod)
		{
			case "warmup":
				option_preSHOOT.SetActive(true);
				gameMode_info.text = REFlang.GetWarmupTranslate();
				monitor_gameMode.text = (REFlang.GetMonthlyTournamentTranslate() + "\n" + REFlang.GetQualificationTranslate());
				break;
			case "matched":
				option_SHOOT.SetActive(true);
				gameMode_info.text = REFlang.GetMatchTranslate();
				monitor_gameMode.text = (REFlang.GetMonthlyTournamentTranslate() + "\n" + REFlang.GetQualificationTranslate());			
				break;
			case "task":
				gameMode_info.text = REFlang.GetTaskTranslate();
				monitor_gameMode.text = REFlang.GetPracticeTranslate();
				break;
			case "practice":
				gameMode_info.text = REFlang.GetPracticeTranslate();
				monitor_gameMode.text = REFlang.GetPracticeTranslate();
				break;
			default:
				Debug.LogError("unknown game mode for monitor setting");
				break;
		}
		
	}
	
	public virtual void Update()
	{
		// Debug-only shortcuts: keys 1 to 5 add 19 random shots and keys 6 to 0 add one shot, with
		// the spread narrowing from ±0.20 down to 0.
		if (persistence.IsDebugBuild)
		{
			if (Input.GetKeyDown(KeyCode.Alpha1)) { StartCoroutine(RegisterFakeShots(19, 0.20f)); }
			if (Input.GetKeyDown(KeyCode.Alpha2)) { StartCoroutine(RegisterFakeShots(19, 0.15f)); }
			if (Input.GetKeyDown(KeyCode.Alpha3)) { StartCoroutine(RegisterFakeShots(19, 0.10f)); }
			if (Input.GetKeyDown(KeyCode.Alpha4)) { StartCoroutine(RegisterFakeShots(19, 0.05f)); }
			if (Input.GetKeyDown(KeyCode.Alpha5)) { StartCoroutine(RegisterFakeShots(19, 0.00f)); }

			if (Input.GetKeyDown(KeyCode.Alpha6)) { StartCoroutine(RegisterFakeShots(001, 0.20f)); }
			if (Input.GetKeyDown(KeyCode.Alpha7)) { StartCoroutine(RegisterFakeShots(001, 0.15f)); }
			if (Input.GetKeyDown(KeyCode.Alpha8)) { StartCoroutine(RegisterFakeShots(001, 0.10f)); }
			if (Input.GetKeyDown(KeyCode.Alpha9)) { StartCoroutine(RegisterFakeShots(001, 0.05f)); }
			if (Input.GetKeyDown(KeyCode.Alpha0)) { StartCoroutine(RegisterFakeShots(001, 0.00f)); }
		}
		if (Input.GetKeyDown(KeyCode.R)) {
			GM.ResetTraining();
		}

		// Mirrors the gun's aim onto the monitor pointer, scaling x and y by recalibrate and
		// keeping the gunpoint's own z.
		if (trackGunpoint) {
			Vector3 pinView = gunpoint.transform.position;
			pinView.x *= recalibrate; 
			pinView.y *= recalibrate;
			pinpoint.transform.position = pinView;
		}
	}

	public bool IsTimedMatch {
		get {
			// A match is timed when either part of MATCH_TIME_MAX is positive, so a limit of 0:00
			// means no limit.
			return GM.MATCH_TIME_MAX.minute > 0 || GM.MATCH_TIME_MAX.second > 0;
		}
	}

	/// <summary>
	/// Adds shots after the ones already registered, one per frame. Each gets a random time of 1 to
	/// 119 seconds, since integer Random.Range excludes the max, and a random x and y within
	/// ±precision. metapos is moved to that point before its REAL_SCORE is read.
	/// </summary>
	public virtual IEnumerator RegisterFakeShots(int howmany, float precision)
	{
		
		int registered = shotRegister.Count;
		for (int i = registered; i < registered + howmany; ++i)
		{
			GM.shots_made++;
			GM.PELLETS_to_spend--;

			shotRegister.Add(new sreg());

			int randtim = Random.Range(1,120);
			shotRegister[i].shot_time = randtim;
			shotRegister[i].time_string = ((randtim/60) + ":" + randtim % 60);
			
			float randx = Random.Range(-1*precision, precision);
			float randy = Random.Range(-1*precision, precision);
			
			metapos.gameObject.transform.position = new Vector3(randx,randy, metapos.gameObject.transform.position.z);
			
			Vector3 recalibrated_shot = new Vector3(randx * recalibrate, randy * recalibrate, pointObject.transform.position.z);
			
			shotRegister[i].ob = Instantiate(pointObject, recalibrated_shot, Quaternion.identity) as GameObject;
			shotRegister[i].ob.name = shotRegister[i].ob.name + " FOR " + i;
			shotRegister[i].ob.SetActive(true);
			shotRegister[i].ob.transform.parent = this.gameObject.transform;
			shotRegister[i].ob.transform.localScale = pointObject.transform.localScale;
			
			ShowJustShot(shotRegister[i].ob);
			// The slot index comes from GM.shots_made - 1, so it matches i only while shots_made
			// equals the number of registered shots.
			ShowSlot(GM.shots_made - 1, metapos.REAL_SCORE);
			shotsFired_info.text = ("shots fired: " + GM.shots_made);
		
			yield return new WaitForEndOfFrame();
		}
		GM.gun_has_pellet = false;
	}
	
	/// <summary>
	/// Appends one sreg whose id equals its list index. A scored hit spawns a marker under this
	/// object at the recalibrated position. A FOUL gets no marker and waits one frame before hiding
	/// the preview. Either way, the slot, the shot count text and the applause use metapos's
	/// current score, so metapos must be scored before this runs.
	/// </summary>
	public virtual IEnumerator RegisterShot(Vector3 shot_position, Quaternion shot_rotation, float time)
	{
		if (metapos.REAL_SCORE != "FOUL")
		{
			ShowPointer();
		}
		else 
		{
			HidePointer();
		}

		shotRegister.Add(new sreg());

		int registerCount = shotRegister.Count - 1;

		shotRegister [registerCount].id = registerCount;

		// The time text uses rounded seconds without zero padding: 64.6 rounds to 65 and shows as
		// 1:5, while shot_time keeps 64.6.
		int rountTime = (int)Mathf.Round(time);
		shotRegister[registerCount].shot_time = time;
		shotRegister[registerCount].time_string = ((rountTime/60) + ":" + rountTime % 60);
		
		Vector3 recalibrated_shot = new Vector3(shot_position.x * recalibrate, shot_position.y * recalibrate, pointObject.transform.position.z);
		
		if (metapos.REAL_SCORE != "FOUL")
		{
			shotRegister[registerCount].ob = Instantiate(pointObject, recalibrated_shot, shot_rotation ) as GameObject;
			shotRegister[registerCount].ob.transform.parent = this.gameObject.transform;
			shotRegister[registerCount].ob.transform.localScale = pointObject.transform.localScale;
			
			showPoint.SetActive(true);
			
			ShowJustShot(shotRegister[registerCount].ob);
			
			Debug.Log("shot registered in monitor");
		}
		else 
		{
			yield return new WaitForEndOfFrame();

			Debug.Log("we dont register this shot because it is FOUL");
			showPoint.SetActive(false);
		}

		ShowSlot(registerCount, metapos.REAL_SCORE);
		shotsFired_info.text = ("shots fired: " + GM.shots_made);

		GM.PlayApplauseAudioOnShot(metapos.REAL_SCORE_float);
	}
	
	public virtual void ShowJustShot(GameObject ob)
	{
		showPoint.transform.position = ob.transform.position;
	}
	
	/// <summary>
	/// A FOUL counts as 0. Any other score goes through float.Parse with the current culture, so a
	/// string such as 9.8 needs a dot decimal separator. The label shows a two-digit number for the
	/// first nine shots (01 to 09), then the score and time, after the total is recomputed.
	/// </summary>
	public virtual void ShowSlot(int ID, string SKOR)
	{
		Debug.Log ("SKOR: " + SKOR);
		if (SKOR == "FOUL")
		{
			shotRegister[ID].SCORE = 0.0f;
			shotRegister[ID].SCORE_STRING = "FOUL";
		}
		else 
		{
			shotRegister[ID].SCORE = float.Parse(SKOR);
			
		}	

		shotRegister[ID].SCORE_STRING = SKOR;
		
		CalculateOverallScore();
		
		string num = null;
		
		if (ID < 9) { num = "0" + (ID+1); }
		else { num = string.Empty + (ID+1); }
		
		slot[ID].textMesh.text = ("<size=33>" + num + ".</size> <size=50>" + SKOR + "</size>  <color=orange> <size=33> \n          (" + shotRegister[ID].time_string  + ")</size></color>");
		slot[ID].go.SetActive(true);
		Debug.Log("SCORE:" + SKOR);
		
		CheckSeriesScore();
	}
	
	/// <summary>
	/// Shots 1 to 10 form series one and every later shot goes to series two, including any past
	/// the twentieth. A total of 0, for example from all FOULs, leaves that label unchanged.
	/// </summary>
	public virtual void CheckSeriesScore()
	{
		float first_ten = 0.0f;
		float second_ten = 0.0f;
		
		for(int i = 0; i < shotRegister.Count; i++)
		{
			if (i < 10) 
			{
				first_ten += shotRegister[i].SCORE;
			} 
			else 
			{
				second_ten += shotRegister[i].SCORE;
			}
		}
		
		if (first_ten > 0.0f) serie_one.text = (GetThisOneDecimalString(first_ten));
		if (second_ten > 0.0f) serie_two.text = (GetThisOneDecimalString(second_ten));
	}
	
	public virtual void CalculateOverallScore()
	{
		float overall = 0.0f;
		
		for(int i = 0; i < shotRegister.Count; i++)
		{
			overall += shotRegister[i].SCORE;
		}
		
		overallScore.text = GetThisOneDecimalString(overall);
		GM.MATCH_SCORE = overall;
	}
	
	public virtual void HideAllSlots()
	{
		for(int slotnum = 0; slotnum < slot.Length; slotnum++)
		{
			slot[slotnum].go.SetActive(false);
		}
	}

	public virtual void INTERACT( string comm )
	{
		Debug.Log("interacting with monitor button:" + comm);
		
		switch(comm)
		{
			case "back_shoot":
				GM.BackFromMonitorMode();
				break;
			case "back_restart":
				GM.CheckIfCanRestartLevel();
				break;
			default:
				Debug.Log("unknown monitor command bro!");
				break;
		}
		
	}

	/// <summary>
	/// comm is the zero-based shot index as text; non-numeric text or an index past the list
	/// throws. Only non-FOUL shots have a marker to point at.
	/// </summary>
	public virtual void SHOW_SLOT( string comm)
	{
		int id = int.Parse(comm);

		if (shotRegister[id].SCORE_STRING != "FOUL")
		{
			showPoint.SetActive(true);
			showPoint.transform.position = shotRegister [id].ob.transform.position;
		}
		else
		{
			showPoint.SetActive(false);
			Debug.Log("faulty shot, we dont have preview of those");
		}
	}
	
	public virtual string GetThisOneDecimalString( float skor )
	{
		string str = skor.ToString("F1");
		return str;
	}

	/// <summary>
	/// Turns both render cameras on for a single frame, then off again.
	/// </summary>
	public IEnumerator CaptureTextureFromMonitor ()
	{
		rend_camera.SetActive(true);
		rend_camera2.SetActive(true);
		
		yield return new WaitForEndOfFrame();
		
		rend_camera.SetActive(false);
		rend_camera2.SetActive(false);
	}

	private void ResetShots ()
	{
		foreach (sreg shot in shotRegister)
		{
			Destroy(shot.ob);
		}

		shotRegister.Clear();
	}

	/// <summary>
	/// Compares whole seconds: a limit of 5:00 is 300, and time runs out once the clock reaches
	/// 300. An untimed match never runs out.
	/// </summary>
	private bool IsTimeRunOut()
	{
		if (IsTimedMatch == false)
		{
			return false;
		}
		int curSeconds = GM.MATCH_TIME.minute * 60 + GM.MATCH_TIME.second;
		int maxSeconds = GM.MATCH_TIME_MAX.minute * 60 + GM.MATCH_TIME_MAX.second;

		return curSeconds >= maxSeconds;
	}

	public virtual void HidePointer()
	{
		pointObject.SetActive(false);
		showPoint.SetActive(false);
	}

	public virtual void ShowPointer()
	{
		pointObject.SetActive(true);
		showPoint.SetActive(true);
	}

	/// <summary>
	/// Waits half a second, saves a screenshot named with the given prefix plus a local timestamp,
	/// then shows the white plane for 0.13 s.
	/// </summary>
	public virtual IEnumerator ActuallyCaptureTHISscreen(string screen_name)
	{
		yield return new WaitForSeconds(0.50f);

		Application.CaptureScreenshot(screen_name + System.DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".png");
		white_blitzPlane.SetActive(true);
		
		yield return new WaitForSeconds(0.13f);
		
		white_blitzPlane.SetActive(false);
	}
}
