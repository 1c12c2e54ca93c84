/*
 * Draws a month calendar strip for the current special tournament and reports whether
 * qualification or the finale is open today. AssembleTourData copies the tournament's days, month
 * and year from tour_comp and takes today's date from the server time. It then starts
 * AssembleDayBars, which clones one bar per day of the month, colors the bars, places the start,
 * end and finale markers and writes the status text. TrackTournamentStats compares tourinfo with
 * the values cached in track_start, track_end and track_fin, and redraws only when one of them has
 * changed. is_setup is false while a redraw is in progress.
 */
using UnityEngine;
using System.Collections;
using System;
[System.Serializable]
public class specialTour_BAR : MonoBehaviour {
	public specialTour_composition tour_comp;
	public GameObject day_bar;
	public GameObject bar_bin;
	public int my_day = 4;
	public int pre_day;
	public int my_month = 6;
	public float day_distance = -0.25f;
	public GameObject[] day_bars;
	public barmarks bar_mark = new barmarks();
	public TextMesh tourdata;
	public bool assembled;
	public bool tour_day_ok;
	public bool finale_day_ok;
	public tinfo tourinfo = new tinfo();
	public barcolore bar_colors = new barcolore();
	public bool is_setup;
	public int track_start;
	public int track_end;
	public int track_fin;

	public bool debug = true;
	
	public virtual void  Start (){
		assembled = false;
		// Caches the inspector values, so the first TrackTournamentStats call sees no change.
		pre_day = my_day;
		track_start = tourinfo.start_day;
		track_end = tourinfo.end_day;
		track_fin = tourinfo.finale_days;
	}

	public virtual void  AssembleTourData (){
		Dbg("assembling tournament data");
		int ti = tour_comp.actual_tournament;
			
			tourinfo.month = tour_comp.tour[ti].month;
			//SET MY DAYS
			tourinfo.start_day = tour_comp.tour[ti].start_day;
			tourinfo.end_day = tour_comp.tour[ti].end_day;
			tourinfo.finale_days = tour_comp.tour[ti].finale;
			
			my_day = tour_comp.MM.persist.server.server_dateTime.Day;
			my_month = tour_comp.MM.persist.server.server_dateTime.Month;
			tourinfo.year = tour_comp.tour[ti].year;


		// my_day here is the server's day of the month, passed in as the day to highlight.
		StartCoroutine(AssembleDayBars(tourinfo.month,tourinfo.start_day,tourinfo.end_day,tourinfo.finale_days,my_day,tourinfo.year));

	}

	public virtual void TrackTournamentStats()
	{
		bool change = false;
		if(tourinfo.start_day != track_start)
		{
			change = true;
			track_start = tourinfo.start_day;
		}
		
		if( tourinfo.end_day != track_end)
		{
			change = true;
			track_end = tourinfo.end_day;
		}
		
		if(tourinfo.finale_days != track_fin)
		{
			change = true;
			track_fin = tourinfo.finale_days;
		}
		
		if(change)
		{
			AssembleBarsNpipes_colors(tourinfo.start_day, tourinfo.end_day, tourinfo.finale_days,my_day);
			AssembleBarsNtext_position(tourinfo.start_day, tourinfo.end_day, tourinfo.finale_days);
			CheckWritePassability("specialTour_BAR, function: TrackTournamentStats");
		}
	}

	public virtual IEnumerator AssembleDayBars(int mo, int sd, int ed, int fn, int md, int ye)
	{
		is_setup = false;
		//retreives the number of days in my month, for instantiating day_bars;
		int numOfDays = System.DateTime.DaysInMonth(ye, mo);
		// Bars are created only on the first run. Later runs reuse the existing array and only
		// recolor the bars and reposition the markers.
		if(!assembled)
		{
			day_bars = new GameObject[numOfDays];
			for (int i=0; i <numOfDays; i++) {
				InstantiateAndPositionBar(i);
			}
			// One frame passes before the prototype is hidden. The clones were made while it was
			// active, so they stay visible.
			yield return null;
			assembled = true;
			day_bar.SetActive(false);
		}

		AssembleBarsNtext_position(sd, ed, fn);
		AssembleBarsNpipes_colors(sd, ed, fn,md);

		
		CheckWritePassability("specialTOur_BAR, function: AssembleDayBars");

		assembled = true;
		is_setup = true;
	}

	public virtual void  InstantiateAndPositionBar (int i){
		day_bars[i] = (GameObject)Instantiate(day_bar);
		day_bars[i].transform.parent = bar_bin.transform;
		//copy transform stats of prototypical day bar
		day_bars[i].transform.localPosition = day_bar.transform.localPosition;
		day_bars[i].transform.localRotation = day_bar.transform.localRotation;
		day_bars[i].transform.localScale = day_bar.transform.localScale;
		//MOVE them properly
		
		float ddx = day_bars[i].transform.localPosition.x + (day_distance * i );
		Vector3 tmp = day_bars[i].transform.localPosition;
		tmp.x = ddx;
		day_bars[i].transform.localPosition = tmp;
		day_bars[i].name = day_bars[i].name+"_"+(i+1);
	}

	public virtual void  AssembleBarsNpipes_colors (int sd, int ed, int fn, int nd){
		is_setup= false;
		for (int i = 0; i < day_bars.Length; i++) {
			
			SpriteRenderer rm = (SpriteRenderer)day_bars[i].GetComponent(typeof(SpriteRenderer));
			
			//COLOR?
			//default color for regular day
			if(i+1 >= sd && i+1 < ed)
			{//tournament qualification day
				rm.color = bar_colors.tourday;
			}else
			{//regular day
				rm.color = bar_colors.classic;
				
				if(i+1 >= ed && i+1 < (ed+fn)){
					//finale day
					rm.color = bar_colors.finlday;
				}
			}
			
			// Today's bar overrides that color: white if it falls anywhere from sd through the
			// last finale day, otherwise mayday.
			if(i+1 == nd)
			{
				if(i+1 >= sd && i+1 < (ed+fn))
				{
					rm.color = Color.white;
				}else{
					rm.color = bar_colors.mayday;
				}
				
			}
		}
		
		is_setup = true;
	}

	public virtual void  AssembleBarsNtext_position (int sd, int ed, int fd){
		// sd and ed are one-based days and must lie within 1..day_bars.Length. Each marker sits
		// left of its bar by its barmarks offset, and the finale marker is also placed from the
		// end day's bar, using f_offset.
		float sm = day_bars[sd-1].transform.localPosition.x - bar_mark.s_offset;
		Vector3 svst = bar_mark.startmark.transform.localPosition;
		svst.x = sm;
		bar_mark.startmark.transform.localPosition = svst;
		
		float em = day_bars[ed-1].transform.localPosition.x - bar_mark.e_offset;
		Vector3 emst = bar_mark.endmark.transform.localPosition;
		emst.x = em;
		bar_mark.endmark.transform.localPosition = emst;
		
		float fm = day_bars[ed-1].transform.localPosition.x - bar_mark.f_offset;
		Vector3 fmst = bar_mark.finalmark.transform.localPosition;
		fmst.x = fm;
		bar_mark.finalmark.transform.localPosition = fmst;
		
		// Dates are written as month/day/year.
		string x = "qualify start\n"+tourinfo.month+"/"+sd+"/"+tourinfo.year;
		string y = tourinfo.month+"/"+ed+"/"+tourinfo.year+"\nqualify end";
		string f = "finale\n"+fd+" days";
		
		bar_mark.s_text.text = x;
		bar_mark.e_text.text = y;
		bar_mark.f_text.text = f;
	}

	public virtual void  CheckWritePassability (string calledfrom){
		Dbg("setting if it is tournament or finale day.. and assembling message text .. calledfrom ["+calledfrom+"]");
		int t_st = tourinfo.start_day;
		int t_ed = tourinfo.end_day;
		int fn_d = tourinfo.finale_days;
		is_setup = false;
		string but_txt = null;

		
		// Both flags are reset first, so each branch only sets the one it allows.
		tour_day_ok = false;
		finale_day_ok = false;
		
		// Months are compared before days, and a different month decides the text on its own.
		if(my_month < tourinfo.month){
			but_txt = "Tournament NOT Available";
			tourdata.text = "Tournament will begin in "+(tourinfo.month -my_month)+" months"+TourText();
			tour_day_ok = false;
		}
		else if(my_month > tourinfo.month){
			but_txt = "Tournament NOT Available";
			tourdata.text = "Tournament finished before "+(my_month -tourinfo.month)+" months"+TourText();	
			tour_day_ok = false;
		}
		else if(my_day >= t_st && my_day < t_ed){
			Dbg("special tournament qualification day available for day: "+t_st+" and my day: "+my_day);
				but_txt = "Qualification Available";
				tourdata.text = "Finale WIll be in "+(t_ed-my_day)+" days"+TourText();
				tour_day_ok = true;
			
		}else{ // is not a tourday OR a finaleday
			// Neither of these two branches matches during the finale days, so the check below
			// supplies the text then.
			if(my_day < t_st)
			{ //TOURNAMENT not available yet
				but_txt = "Qualification Not Available";
				tourdata.text = "Qualification available in "+(t_st-my_day)+" days"+TourText();
				tour_day_ok = false;
			}else if(my_day >= (t_ed+fn_d)){
				//tournaments are over, ready for next month qualifications
				but_txt = "Tournament is over";
				tourdata.text = "Tournament ended "+(my_day-(t_ed+fn_d))+" days ago"+TourText();
				tour_day_ok = false;
			}
			
			
			
			// The finale lasts finale_days from end_day. With end 20, 3 finale days and today 21,
			// the text says 2 days are left. On day 25 the branch above instead reports that it
			// ended 2 days ago.
			if(my_day >= t_ed && my_day < (t_ed+fn_d))
			{
				but_txt = "Finale Available";
				tourdata.text ="Tournament ends in "+((t_ed+fn_d)-my_day)+" days"+TourText();
				tour_day_ok = false;
				finale_day_ok = true;
			}
		}
		bar_mark.button_text.text = but_txt;
		is_setup = true;
	}
	public virtual string TourText()
	{
		// A fixed block appended to every status text.
		return "\n\ntournament requirements:\n- online\n- 20 pellets \n\nbest first 5000 players are going\nto tournament finale \n\nAWARDS:\n - 2000 pellets\n - tournament rifle\n - experience points";
	}

	public virtual void Dbg(string msg)
	{
		if(debug)
		{
			Debug.Log(this.gameObject.name+".[specialTour_BAR] "+msg );
		}
	}
}
