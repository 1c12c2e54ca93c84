/*
 * Shows the match start time, the running and remaining time, and the score on three text meshes,
 * reading the times and the score from the gamemaster reached through monitor. Startup records the
 * start, works out time_max and moves the board to the training or match placement. After that,
 * LateUpdate rewrites the text every frame until GAME_OVER is set.
 */
using UnityEngine;
using System;


[System.Serializable]
public class match_timeBoard : MonoBehaviour {

	public 	TextMesh 								started_m;
	public 	TextMesh 								duration_m;
	public 	TextMesh 								score_m;

	public 	monitorRegister							monitor;

	public 	DateTime       							time_started;
	public 	DateTime								time_max;
	public 	DateTime								now_time;

	public 	bool 									match_warning_shown;
	public 	bool									count_the_time;

	public 	Transform								transform_trainingPosition;
	public 	Transform								transform_matchPosition;
	

	
	public void Startup(bool isTasks = false){
		
		time_started				= DateTime.Now; 
		Debug.Log("time game started: "+time_started);


		// MATCH_TIME_MAX is read as a minute and second pair; for example 5 and 30 means five and
		// a half minutes.
		int max_minutes 				= monitor.GM.MATCH_TIME_MAX.minute;
		int max_seconds 				= monitor.GM.MATCH_TIME_MAX.second;

		string started_stamp        = time_started.ToString();	
		// The default DateTime string is split on spaces and its first piece is taken as the date,
		// so the result follows the current culture's date format.
		string[] day_and_time       = started_stamp.Split(' ');
		Debug.Log("date: "+ day_and_time[0]);
		Debug.Log("hour: "+ day_and_time[1]);

		string time_composed        = day_and_time[0] + " "+ time_started.Hour 
									+ ":"+ time_started.Minute
		                            + ":"+ time_started.Second;

		Debug.Log("time_composed: "+ time_composed);

		// Rebuilding the stamp drops fractional seconds before the maximum is added: a start at
		// 10:04:12.7 with a 5:30 maximum gives 10:09:42. Convert.ToDateTime parses the stamp with
		// the current culture.
		time_max   					= Convert.ToDateTime(time_composed).AddMinutes(max_minutes).AddSeconds(max_seconds);	


		// This flag gates LateUpdate, so no text is written until Startup has run.
		count_the_time				= true;

		if(isTasks){
			transform.localPosition 	= transform_trainingPosition.localPosition;
			transform.localRotation 	= transform_trainingPosition.localRotation; 
			transform.localScale	 	= transform_trainingPosition.localScale;
		} else {
			transform.localPosition 	= transform_matchPosition.localPosition;
			transform.localRotation 	= transform_matchPosition.localRotation; 
			transform.localScale	 	= transform_matchPosition.localScale;
		}
	}
	
	public void LateUpdate()
	{
		if(!monitor.GM.GAME_OVER){
			if(count_the_time){
				MatchCounterSetup();
			}
			
		}
	}
	
	public void MatchCounterSetup(){
		
		int minutes 			= monitor.GM.MATCH_TIME.minute;
		int seconds 			= monitor.GM.MATCH_TIME.second;
			
		started_m.text 			= "<size=13>STARTED: </size>" + time_started.Hour.ToString()+":"+time_started.Minute.ToString()+":"+time_started.Second.ToString()+" <size=30>"+minutes+":"+seconds+"</size> ";
		
		// This holds MATCH_TIME in seconds, and the remaining time is the maximum minus it. For
		// example, a 5:30 maximum (330 s) minus 2:10 (130 s) leaves 200 s, shown as 3:20. Seconds
		// are not zero-padded, so 3:05 appears as 3:5.
		int matchTimeLeftSeconds 			= (minutes*60)+seconds;

		int matchMaxTimeSeconds 		= ( (monitor.GM.MATCH_TIME_MAX.minute )*60)+monitor.GM.MATCH_TIME_MAX.second ;

		int minuteLeft 			= (matchMaxTimeSeconds - matchTimeLeftSeconds)/60;
		int secondLeft 			= (matchMaxTimeSeconds - matchTimeLeftSeconds)%60;
		
		duration_m.text 		= minuteLeft + ":" + secondLeft  ;

		score_m.text 			= "<size=32>SCORE:</size>\n" +
				"<size=42> "+monitor.GM.MATCH_SCORE+"</size>";
	}
}
