/*
 * Shows a paged list of entries from sinfo.SAVEZI on a fixed set of monitor bars, watch_range rows
 * per page, starting at index watching. Button clicks arrive as command strings through INTERACT,
 * which pages forward or back, leaves the book view or opens a detail view. Paging refills the
 * bars and then the page counter text. Link clicks open a confirmation prompt through the
 * questionare and store the address, which DO_connect later opens.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class saveziMonitor : MonoBehaviour {
	public camMenuChanger CAM_CHANGER;
	public saveziInfo sinfo;
	public savezi_monitor_bar[] monitorBar;
	public int move_for = 10;
	public int watching;
	public int watch_range = 10;
	public int watches;
	public TextMesh watchingInfoText;
	public bool loading_bars;
	public biljeznica teka;
	public questionare question;
	public string connection_adress;

	public bool debug;

	
	public virtual void  Start (){
		loading_bars = false;
	}
	
	/// <summary>
	/// Row pp shows entry watching+pp, and rows past the end of the list are blanked. With 23
	/// entries, watch_range 10 and watching 20, rows 0-2 are filled and rows 3-9 are cleared.
	/// monitorBar needs at least watch_range elements.
	/// </summary>
	public virtual void  LoadMonitorBars (){
		loading_bars = true;
		watches = sinfo.SAVEZI.Count;
		Dbg("found "+watches+" inputs of savezi list");
		for (int pp = 0; pp < watch_range; pp++) {
			if(pp+watching < watches)
			{
				// The shown number is one-based.
				monitorBar[pp].ID.text = (sinfo.SAVEZI[pp+watching].id+1)+".";
				monitorBar[pp].NAME.text = sinfo.SAVEZI[pp+watching].title;
				monitorBar[pp].ALIAS.text = "( "+sinfo.SAVEZI[pp+watching].alias +" )";
				monitorBar[pp].WEB.text = sinfo.SAVEZI[pp+watching].link;
			}else{
				monitorBar[pp].ID.text = string.Empty;
				monitorBar[pp].NAME.text = string.Empty;
				monitorBar[pp].ALIAS.text = string.Empty;
				monitorBar[pp].WEB.text = string.Empty;
			}
		}
		Dbg("list is populated");
		SetWatching();
	}
	
	public virtual void  SetWatching (){
		// The upper bound is clamped to the entry count, so watching 20 of 23 shows "20-23 / 23".
		int last_watch = watch_range+watching;
		if(last_watch > watches)
		{
			last_watch = watches;
		}
		watchingInfoText.text = watching + "-" + last_watch + " / " + watches;
		loading_bars = false;
	}

	public virtual void INTERACT(string comm)
	{
		// loading_bars is true from the start of LoadMonitorBars until SetWatching clears it, and
		// commands that arrive in that time are dropped.
		if(!loading_bars)
		{
			switch(comm)
			{
			case "go_next":
				GO_NEXT();
				break;
			case "go_back":
				GO_PREV();
				break;
			case "exit_book":
				EXIT_BOOK();
				break;
			case "showSavez":
				teka.ShowDetailed("savez");
				break;
			}
		}
	}
	
	public virtual void GO_NEXT (){
		Dbg("move next");
		// The page only moves while entries remain past the current page. With 23 entries,
		// watching goes 0, 10, 20 and then stops, since 20 is not below 13.
		if(watching < watches - watch_range)
		{
			watching += watch_range;
			LoadMonitorBars();
		}
	}
	
	public virtual void GO_PREV (){
		Dbg("move back");
		if(watching > 0)
		{
			watching -= watch_range;
			LoadMonitorBars();
		}
	}

	public virtual void EXIT_BOOK()
	{
		CAM_CHANGER.TryChangeSubPosition(2,2);
	}

	public virtual void AskConnectToWebpage(string nme, string adr)
	{
		question.question[15].title = "Proceeding to link";
		question.question[15].ask = string.Empty+ nme +"\n"+ adr;
		connection_adress = adr;
		question.ShowQuestion("connect_to_web");
	}

	public virtual void DO_connect()
	{
		Application.OpenURL(connection_adress);
	}

	public virtual void Dbg(string msg)
	{
		if(debug)
		{
			Debug.Log(gameObject.name+".[saveziMonitor] "+msg);
		}
	}
	}
