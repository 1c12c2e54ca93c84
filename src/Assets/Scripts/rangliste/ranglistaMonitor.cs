using UnityEngine;

[System.Serializable]
public class worldrank_monitor_bar{


	//monitor bare info
	 public TextMesh ID;
	 public TextMesh NAME; 
	 
	 public TextMesh RANK; 
	 public TextMesh RATING;
	 
	 public TextMesh NATION; 
	 public TextMesh BIRTHYEAR;

}


[System.Serializable]
public class ranglistaMonitor:MonoBehaviour{

	public camMenuChanger CAM_CHANGER;	
	public worldrankInfo rinfo ;

	public worldrank_monitor_bar[] monitorBar;


	public int watch_category;
	public int move_for=10;
	
		//watching rorers
	public int watching;
	public int watch_range =10;
	public int watches ;
	public TextMesh watchingInfoText;

	public bool loading_bars;

	public biljeznica teka;
	// Use this for initialization
	public virtual void  Start (){
		loading_bars = false;
		LoadMonitorBars(watch_category);

	
	}

	/// <summary>
	/// loads data for monitor  bars, based on switch positions and watching rangers
	/// </summary>
	public virtual void  LoadMonitorBars (int which  ){
		loading_bars = true;
		watches = rinfo.CA[which].rank.Count;

		// monitorBar must hold at least watch_range bars. Row IDs are 1-based: with watching 10
		// and i 0 the row shows "11". Rows past the end are blanked.
		for(int i=0; i < watch_range ; i++){
			if(i + watching < watches ){
				monitorBar[i].ID.text = string.Empty + (i+1+watching);			
				monitorBar[i].NAME.text = rinfo.CA[which].rank[i+watching].NAME ;			
				monitorBar[i].RANK.text  = "( "+rinfo.CA[which].rank[i+watching].RANK+" )";				
				monitorBar[i].RATING.text = rinfo.CA[which].rank[i+watching].RATING.ToString();
				monitorBar[i].NATION.text  = "[ "+rinfo.CA[which].rank[i+watching].NATION+" ]";
				monitorBar[i].BIRTHYEAR.text  = rinfo.CA[which].rank[i+watching].BIRTHYEAR.ToString();
			}else{
				monitorBar[i].ID.text = string.Empty ;
				monitorBar[i].NAME.text = string.Empty ;	
				monitorBar[i].RANK.text  = string.Empty;	
				monitorBar[i].RATING.text = string.Empty;
				monitorBar[i].NATION.text  = string.Empty;
				monitorBar[i].BIRTHYEAR.text  = string.Empty;
			}
		}
		SetWatching ();
	}

	/// <summary>
	/// updates the watching range info text
	/// </summary>
	public virtual void  SetWatching(){

		// For example, watching 20 with a range of 10 and 25 entries shows "20-25 / 25".
		int max = (watch_range + watching > watches ) ?  watches : watch_range + watching;
		
		watchingInfoText.text = string.Empty + watching + "-"+ max + " / " + watches;

		loading_bars = false;
	}



	#region MENU_INTERACTS

	/// <summary>
	/// onmousedown things here yeh
	/// </summary>
	/// <param name="comm">Comm.</param>
	public virtual void  INTERACT (string comm){

		if(!loading_bars){
		switch(comm){
		case "go_next":
			GO_NEXT ();
			break;
		case "go_back":
			GO_PREV ();
			break;
		case "exit_book":
			EXIT_BOOK();
			break;
		case "showRanks":
			teka.ShowDetailed("rank");
		break;
		default:
			break;
		}
	}
	}

	/// <summary>
	/// mousedown things if its slots ya monutain!!
	/// </summary>
	/// <param name="slot">Slot.</param>
	/// <param name="w">The width.</param>
	public virtual void INTERACT_SLOTs( string slot, int w ){
		if (!loading_bars) {
						switch (slot) {
						case "category":
								watch_category = w;
								// Changing category jumps back to the first page.
								watching = 0;
								LoadMonitorBars (w);
								break;
						case "entity":
								break;
						default:
								Debug.Log ("WHAT??? > " + slot);
								break;
						}
				}
	}

	#endregion


	////////////////////////////////////////////////
	#region LOGIC
	/// <summary>
	/// increase watching for, if it doesnt reach over 
	/// </summary>
	public virtual void  GO_NEXT (){
		// With 25 entries the offset goes 0, 10, 20, then stops because 20 < 15 is false.
		if (watching < watches - watch_range)
		{
			watching += watch_range;
			LoadMonitorBars(watch_category);
		}
	}
	/// <summary>
	/// it does a little tango on monitor idiot!@
	/// </summary>
	public virtual void  GO_PREV (){
		if (watching > 0 ) {
			watching -= watch_range;
			LoadMonitorBars(watch_category);
		}
	}

	/// <summary>
	/// goes back to secondary menu 
	/// </summary>
	public virtual void  EXIT_BOOK ( ){
		CAM_CHANGER.TryChangeSubPosition(2,2);
	}
	#endregion
	
	
}
