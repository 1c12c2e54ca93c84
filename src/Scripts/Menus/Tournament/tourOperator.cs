/*
 * Drives the monthly tournament menu: it posts JSON requests to the game server to learn whether
 * the player may enter the finale, switches the menu between qualify and finale modes, then opens
 * the tournament menus. StartSetups first fills the month progress bar and day counter, then hands
 * special tournaments to the specialTour_composition coroutine. A menu trigger calls
 * CheckForMonthlyTournament, whose coroutine shows a wait prompt, queries the server only on days
 * 1 and 2, and ends in SetForQualifyAccess or SetForFinaleAccess. Both write the chosen gamemode
 * into the shared level state and finish through ProceedToAccess, which hides the prompt.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class tourOperator : MonoBehaviour
{
    /// <summary>
    /// Shared menu root; through its persist object the class reads server time, the server
    /// connection, the level state and the save file.
    /// </summary>
    public menuMaster MM;

    public specialTour_composition SP;

    public TextMesh tourInfo;

    public percentageBar pBar;

    public TextMesh monthly_qualify_text;
    public TextMesh monthly_finale_text;

    public TextMesh monthlyq_description;
    public TextMesh monthlyf_description;

    public TextMesh monthly_date_text;

    public BoxCollider qualify_collider;
    public BoxCollider finale_collider;

    /// <summary>
    /// Sent as with_limit in every request body built by ComposeQuestion_JSON.
    /// </summary>
    public int limit_rank = 3;
    /// <summary>
    /// Overwritten from the level's dvorana value each time ComposeQuestion_JSON runs, so the
    /// inspector value only lasts until the first request.
    /// </summary>
    public string tour_gametype = "monthly";

    /// <summary>
    /// Gates every Dbg message; direct Debug.Log calls still print when this is false.
    /// </summary>
    public bool debug = true;

    /// <summary>
    /// Description templates; the qualify and finale setups replace the [month] token in one of
    /// them with a bracketed month number.
    /// </summary>
    public string MF_Q_description;
    public string MQ_Q_description;

    public string MF_F_description;
    public string MQ_F_description;

    /// <summary>
    /// Format string whose {0} receives a bracketed day count such as [3]; String.Format throws
    /// FormatException if it holds placeholders beyond {0} or unbalanced braces.
    /// </summary>
    public string FinaleAvailableDays;

    /// <summary>
    /// Fills the info bar synchronously, then starts the special tournament coroutine, which goes
    /// on running over later frames.
    /// </summary>
    public void StartSetups(base_server srvr)
    {
        SetInfoBarGUI();

        Dbg("could start checking special tournaments");
        CheckSetSpecialTournaments(srvr);
    }

    /*
     * HANDLING OF SPECIAL TOURNAMENTS
     */
    #region SPECIAL TOURNAMENTS
    public void CheckSetSpecialTournaments(base_server srvr)
    {
        // The coroutine belongs to this component, so deactivating or destroying this GameObject
        // stops the check.
        StartCoroutine(SP.CheckTournamentAvailability());
    }
    #endregion SPECIAL TOURNAMENTS

    /*
     * HANDLING OF MONTHLY TOURNAMENTS
     * *************************************************************************************
     */
    #region MONTHLY TOURNAMENT
    public string ComposeQuestion_JSON(int mnt, string act)
    {
        base_server srv = this.MM.persist.server;

        // Side effect: the request type follows the level's current dvorana value and is kept in
        // tour_gametype.
        tour_gametype = this.MM.persist.level.dvorana;

        // Built by concatenation, with the options block nested inside SERVER: mnt 5 and act
        // check_pass give SERVER.command "check_pass" and SERVER.options.for_month "5", and every
        // value, numbers included, is sent as a quoted string.
        string JSON = "{\n";
        //server info
        JSON += "\t\"SERVER\":{\n";
        JSON += "\t\t\"hash\":\"" + srv.serverKEY + "\",\n";
        JSON += "\t\t\"game_name\":\"" + srv.gameName + "\",\n";
        JSON += "\t\t\"game_version\":\"" + srv.gameVersion + "\",\n";
        JSON += "\t\t\"command\":\"" + act + "\",\n";

        //options
        JSON += "\t\t\"options\":{\n";
        JSON += "\t\t\t\"type\":\"" + tour_gametype + "\",\n";
        JSON += "\t\t\t\"user_id\":\"" + this.MM.persist.savefile.PLAYER_ID + "\",\n";
        JSON += "\t\t\t\"for_month\":\"" + mnt + "\",\n";
        JSON += "\t\t\t\"with_limit\":\"" + limit_rank + "\"\n";
        JSON += "\t\t}\n";

        JSON += "\t}\n";

        JSON += "}";
        return JSON;
    }

    /// <summary>
    /// Entry point from a menu trigger; the coroutine is owned by this component, not by the
    /// trigger.
    /// </summary>
    public void CheckForMonthlyTournament(triggerInMenu trig)
    {
        StartCoroutine(CheckTournamentOptions(trig));
    }

    public void CheckForSpecialTournament(triggerInMenu trig)
    {
        // StartCoroutine returns at the coroutine's first yield, so the to_play animation below
        // fires then, without waiting for the coroutine to finish.
        StartCoroutine(SP.SetForTournamentBrandAndShow(this.MM.persist.server.server_dateTime.Month, trig));
        trig.Anim.SetTrigger("to_play");
    }

    /// <summary>
    /// Checks the previous month's awards only from day 3 on, after days 1 and 2, which
    /// CheckTournamentOptions treats as finale days.
    /// </summary>
    public IEnumerator CheckTournamentAwards()
    {
        float _day = this.MM.persist.server.GetDayInMonth();

        if (_day >= 3)
        {
            Dbg("finale days are behind us, so we check for awards");

            int mnt = this.MM.persist.server.GetPreviousMonth();

            // Same endpoint as the pass check; only the command differs.
            string JSON = ComposeQuestion_JSON(mnt, "check_awards");

            Debug.Log(JSON);

            WWWForm FORM = new WWWForm();

            FORM.AddField("UNITY_json", JSON);

            string checkScorePath = this.MM.persist.server.GetMePath("get_scores");
            string URL_checkScore = this.MM.persist.server.serverURL + checkScorePath;

            WWW w = new WWW(URL_checkScore, FORM);

            yield return w;

            if (w.error != null)
            {
                Dbg("server connection faul .. no access at all");
                Dbg("ERROR: " + w.error);
                //server connection error, sorry.. 
            }
            else
            {
                Dbg("server RETURNED: \n" + w.text);

                string[] pass_answer = this.MM.prase.Decompose_TournamentPass(w.text);

                // Index 2 holds the status code and index 1 a message, so the parsed answer needs
                // at least three entries; each listed code is only logged, and an unlisted code
                // does nothing.
                switch (pass_answer[2])
                {
                    case "0":
                        Dbg(pass_answer[1]);
                        break;
                    case "1":
                        Dbg(pass_answer[1]);
                        break;
                    case "2":

                        Dbg(pass_answer[1]);
                        break;
                    case "3":
                        Dbg(pass_answer[1]);
                        break;
                }

            }
        }
        else
        {
            Dbg("while finale days we don't check for finale awards");
        }


        

    }
    /// <summary>
    /// Shows a wait prompt first; only ProceedToAccess or the connection-error branch takes it down
    /// again.
    /// </summary>
    public IEnumerator CheckTournamentOptions(triggerInMenu trig)
    {
        this.MM.gameObject.SendMessage("ShowQuestion", "please_wait");

        float _day = this.MM.persist.server.GetDayInMonth();

        // Only days 1 and 2 ask the server, and they ask about the previous month; any other day
        // goes straight to qualification without a request.
        if ( _day == 1 || _day == 2)
        {
            Dbg("it is " + _day + " day in month, time to check for finale pass");

            int mnt = this.MM.persist.server.GetPreviousMonth();

            string JSON = ComposeQuestion_JSON(mnt, "check_pass");

            Debug.Log(JSON);

            WWWForm FORM = new WWWForm();

            FORM.AddField("UNITY_json", JSON);

            string checkScorePath = this.MM.persist.server.GetMePath("get_scores");
            string URL_checkScore = this.MM.persist.server.serverURL + checkScorePath;

            WWW w = new WWW(URL_checkScore, FORM);

            yield return w;

            // On failure the wait prompt is swapped for an offline notice and no access is set up,
            // so the tournament menus stay closed.
            if (w.error != null)
            {
                this.MM.gameObject.SendMessage("HideQuestion");
                Dbg("server connection faul .. no access at all.. with message:");
                Dbg(w.error);
                this.MM.gameObject.SendMessage("ShowQuestion", "server_offline_play");
            }
            else
            {
                string[] pass_answer = this.MM.prase.Decompose_TournamentPass(w.text);

                // Code 1 opens the finale; 0, 2 and 3 all fall back to qualification, and any
                // other value sets up nothing and leaves the wait prompt showing.
                switch (pass_answer[2])
                {
                    case "0":
                        Dbg(pass_answer[1]);
                        SetForQualifyAccess(trig);
                        break;
                    case "1":

                        Dbg(pass_answer[1]);
                        SetForFinaleAccess(trig);
                        break;
                    case "2":
                        Dbg(pass_answer[1]);
                        SetForQualifyAccess(trig);
                        break;
                    case "3":

                        Dbg(pass_answer[1]);
                        SetForQualifyAccess(trig); // QUALIFY ONLY USER
                        break;
                    default:
                        break;
                }

            }
        }
        else
        {
            SetForQualifyAccess(trig);
           
        }


    }

    /// <summary>
    /// Highlights qualify, enables only the qualify collider so only that option takes clicks, and
    /// stores "qualify" as the level's gamemode before opening the menus.
    /// </summary>
    public void SetForQualifyAccess(triggerInMenu trig)
    {
        Dbg("no finale date yet ... going to qualification mode");

        monthly_qualify_text.color = Color.green;
        monthly_finale_text.color = Color.white;

        qualify_collider.enabled = true;
        finale_collider.enabled = false;


        this.MM.persist.level.gamemode = "qualify";

        string monthx_string = "[" + this.MM.persist.server.server_dateTime.Month + "]";
        // With month 6 the token [month] becomes [6].
        string tourString = MF_Q_description.Replace("[month]", monthx_string);

        this.monthlyq_description.text = tourString;
        this.monthlyf_description.text = MQ_Q_description;

        int _mt = this.MM.persist.server.server_dateTime.Month;
        int _days = this.MM.persist.server.GetDaysInThisMonth();
        int _yr = this.MM.persist.server.server_dateTime.Year;

        // Spans the whole current month; the first day is a literal 01 while month and last day
        // are not padded, e.g. a 30-day sixth month gives 01.6.<year> - 30.6.<year>.
        string mark_date = "01." + _mt + "." + _yr + " - ";

        mark_date += _days + "." + _mt + "." + _yr;

        this.monthly_date_text.text = mark_date;


        // Day 1 gives 3, day 2 gives 2, day 3 gives 1; from day 4 the result drops below 1 and the
        // fallback below takes over.
        int forday = 4 - this.MM.persist.server.server_dateTime.Day;
        if (forday < 1)
        {
            //finale days are over: the days left until next month's finale, as the info bar counts them
            forday = this.MM.persist.server.GetDaysLeftInMonth();
        }

        string days_text = "[" + forday + "]";

        string tourInfoS = String.Format(FinaleAvailableDays, days_text);

        tourInfo.text = tourInfoS;

        StartCoroutine(ProceedToAccess(trig));
    }

    /// <summary>
    /// Mirror of SetForQualifyAccess for a player the server passed to the finale: finale
    /// highlighted, only the finale collider enabled, and gamemode "finale".
    /// </summary>
    public void SetForFinaleAccess(triggerInMenu trig)
    {
        Dbg("we have passed qualify and accessing finale mode");

        monthly_qualify_text.color = Color.white;
        monthly_finale_text.color = Color.green;

        qualify_collider.enabled = false;
        finale_collider.enabled = true;


        this.MM.persist.level.gamemode = "finale";

        // The description names the previous month, the one whose qualification led here, while
        // the date range below uses the current month.
        int prevMonth = this.MM.persist.server.GetPreviousMonth();
        string monthx_string = "[" + prevMonth + "]";
        string tourString = MF_F_description.Replace("[month]", monthx_string);

        this.monthlyq_description.text = MQ_F_description;
        this.monthlyf_description.text = tourString;

        int _mt = this.MM.persist.server.server_dateTime.Month;
        int _days = this.MM.persist.server.GetDaysInThisMonth();
        int _yr = this.MM.persist.server.server_dateTime.Year;

        string mark_date = "01." + _mt + "." + _yr + " - ";

        // The finale range is fixed to days 01 to 03 of the current month.
        mark_date += "03." + _mt + "." + _yr;

        this.monthly_date_text.text = mark_date;



        // From CheckTournamentOptions this runs only on day 1 or 2, giving 3 or 2, so no fallback
        // is applied here.
        int forday = 4 - this.MM.persist.server.server_dateTime.Day;

        string days_text = "[" + forday + "]";

        string tourInfoS = String.Format(FinaleAvailableDays, days_text);

       

        tourInfo.text = tourInfoS;


        StartCoroutine(ProceedToAccess(trig));
    }

    /// <summary>
    /// Keeps the wait prompt up for one second, hides it, plays the trigger's to_play animation
    /// and, 0.33 seconds later, opens the tournament menus.
    /// </summary>
    public IEnumerator ProceedToAccess(triggerInMenu trig)
    {

        //show yes we accept or something...
        yield return new WaitForSeconds(1.0f);

        this.MM.gameObject.SendMessage("HideQuestion");

        trig.Anim.SetTrigger("to_play");

        yield return new WaitForSeconds(0.33f);

        trig.CNN.ShowGAMEmenus("tournament");

        yield break;
    }
    #endregion MONTHLY TOURNAMENT

    /*
     * TOURNAMENT INFO BAR AND DATES ON TOURNAMENTS
     * ***********************************************************************************
     */
    #region TOURNAMENT INFO BAR

    public void SetInfoBarGUI()
    {
        Debug.Log("setting tournament info bars and panel");
        float actualDay = this.MM.persist.server.GetDayInMonth();
        float maxDays = this.MM.persist.server.GetDaysInThisMonth();

		// Month progress as a fraction, e.g. day 15 of 30 gives 0.5; float division keeps the
		// fraction, where integer division would give 0 until the last day.
		float _total = actualDay / maxDays;

		this.pBar.SetWithFloat (_total);


		// The casts drop any fractional part before the days-left count is computed.
		SetTourInfoText( 
			this.MM.persist.server.GetDaysLeftInMonth((int)actualDay, (int)maxDays));


        StartCheckingTourDates((int)actualDay);
    }

    public void StartCheckingTourDates(int _day)
    {
        // On days 1 and 2 the label colors are left unchanged; on every other day qualify is
        // highlighted.
        if (_day == 1 || _day ==2)
        {
        }
        else
        {
            monthly_qualify_text.color = Color.green;
            monthly_finale_text.color = Color.white;

        }
    }

    public void SetTourInfoText(int fordays)
    {
        // Same day-count text the access setups produce, e.g. 5 becomes [5] inside
        // FinaleAvailableDays.
        string days_text = "[" + fordays + "]";

        string tourInfoS = String.Format(FinaleAvailableDays, days_text);
	
		tourInfo.text = tourInfoS;


    }

    #endregion

    /// <summary>
    /// Prefixes the GameObject name so messages from several instances can be told apart; nothing
    /// prints when debug is false.
    /// </summary>
    public void Dbg(string msg)
    {
        if (debug)
        {
            Debug.Log(this.gameObject.name + ".[tourOperator] " + msg);
        }
    }
}
