/*
 * Keeps connection settings, server-reported state and a list of named request paths, and turns
 * the server's date text into a DateTime that the calendar helpers read. SetFakeDateTime fills
 * server_dateTime from server_date and marks the server online; the parameterless day and month
 * methods and the LCD date-range strings all derive from that one field, so before it is set they
 * work from DateTime's default value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

[Serializable]
public class base_server{
	public int id;
	public string name;
	public string gameName;
	public string gameVersion;
	public string server_gameName;
	public string server_gameVersion;
	public bool is_online = false;
	public string message;
	public string uptime;
	public string server_date;
	public DateTime server_dateTime;
	public bool user_logged_in = false;
	public string serverURL;
	public string serverKEY;
	public string server_check_path;
	public List<server_paths> server_path = new List<server_paths>();
	public string logged_as_user;

	public base_server(){

		gameName = "SWC";
		gameVersion = "1.4.6";

		serverURL = "http://swc-server.example/swc";
		serverKEY = "YOUR_SERVER_KEY";
		server_check_path = "/check_server.php";


	}

	/// <summary>
	/// Expects "Y-M-D time" separated by one space and rearranges it to "M/D/Y time", which the
	/// invariant culture reads month first; null or empty input returns the current UTC time.
	/// </summary>
	public virtual DateTime ConvertFromServerTimeToSystemTime(string time){

		if(string.IsNullOrEmpty(time)){
			return DateTime.UtcNow;
		}

		var divide = time.Split(" "[0]);
		var date = divide[0].Split("-"[0]);

		var str = date[1]+"/"+date[2]+"/"+date[0]+" "+divide[1]; //eng format
		var datetime = Convert.ToDateTime(str, CultureInfo.InvariantCulture);

		return datetime;
	}

	public virtual void SetFakeDateTime(){
		server_dateTime = ConvertFromServerTimeToSystemTime(server_date);
		Debug.Log("server fake time is SET");
		Debug.Log("fake server ONLINE too!!");
		is_online = true;
	}

	public virtual int GetDaysInThisMonth(){
		//aka, how many days in CURRENT month

		int ret = GetDaysInThisMonth(server_dateTime);

		return ret;
	}
	public virtual int GetDaysInThisMonth(DateTime from_time){

		int y = from_time.Year;
		int m = from_time.Month;
		int daysInMonth = DateTime.DaysInMonth(y, m);

		return daysInMonth;
	}
	public virtual int GetDayInMonth(){

		int ret = GetDayInMonth(server_dateTime);

		return ret;
	}
	public virtual int GetDayInMonth(DateTime from_time){
		int ret = from_time.Day;

		return ret;
	}
	/// <summary>
	/// Day 10 of a 30-day month leaves 20; the last day leaves 0.
	/// </summary>
	public virtual int GetDaysLeftInMonth(int _day, int _days){
		return _days - _day;
	}
	public virtual int GetDaysLeftInMonth(){
		return GetDaysInThisMonth() - server_dateTime.Day;
	}
	/// <summary>
	/// Whole days only, truncated toward zero: 1.9 days gives 1, and a later _then gives a negative
	/// count.
	/// </summary>
	public virtual int GetDaysPassed(DateTime _today, DateTime _then){
		TimeSpan diffResult = _today.Subtract(_then);
		int diffInDays = (int)diffResult.TotalDays;
		return diffInDays;
	}

	/// <summary>
	/// Wraps January (month 1) back to 12 instead of 0.
	/// </summary>
	public virtual int GetPreviousMonth(){
		int ret =0;
		if(server_dateTime.Month == 1){	
			ret = 12;
		}else{
			ret = server_dateTime.Month - 1;
		}

		return ret;
	}

	/// <summary>
	/// Gives "1.M.Y - D.M.Y" with D the length of the current month, such as 1.2.Y - 28.2.Y for a
	/// non-leap February.
	/// </summary>
	public virtual string GetLCD_dates_MONTHLY_QUALIFY(){
		var ret = "1."+server_dateTime.Month+"."+server_dateTime.Year;
		var last_day = ""+GetDaysInThisMonth()+"."+server_dateTime.Month+"."+server_dateTime.Year;
		
		return ret +" - "+ last_day;
	}
	public virtual string GetLCD_dates_MONTHLY_NEXT_FINALE(){

		// December rolls over to month 1 of the next year; the range always covers days 1 to 3.
		var m = (server_dateTime.Month+1);
		var y = server_dateTime.Year;

		if(m>12){
			m=1;
			y++;
		}

		var finale_start = "1."+m+"."+y;
		var finale_end = "3."+m+"."+y;

		return finale_start +" - "+ finale_end;
	}

	public virtual string GetLCD_dates_MONTHLY_NOW_FINALE(){

		var m = (server_dateTime.Month);
		var y = server_dateTime.Year;

		var finale_start = "1."+m+"."+y;
		var finale_end = "3."+m+"."+y;

		return finale_start +" - "+ finale_end;
	}

	public virtual void AddServerPath(){
		server_path.Add(new server_paths());

		server_path[server_path.Count-1].name = "null";
		server_path[server_path.Count-1].path = "somepath";
	}

	public virtual void RemoveServerPath(int sid){
		server_path.RemoveAt(sid);
	}


	/// <summary>
	/// An index outside the list throws ArgumentOutOfRangeException.
	/// </summary>
	public virtual string GetMePath(int sid){//by array index id
		return server_path[sid].path;
	}

	/// <summary>
	/// Scans the whole list, so with duplicate names the last match wins; no match returns null.
	/// </summary>
	public virtual string GetMePath(string path_name){//by it's name
		string newString = null;

		for(int i = 0; i < server_path.Count ; i++){
			if(server_path[i].name == path_name){
				newString = server_path[i].path;
			}
		}

		return newString;
	}


}



[Serializable]
public class server_paths{
	public string name;
	public string path;

}
