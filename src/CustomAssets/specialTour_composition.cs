/*
 * Runs a special-tournament menu. It picks the tournament whose month matches the server date,
 * waits for the bar component to work out which days are open, and then sets a mode of "none",
 * "qualify" or "finale" that decides what the sign-in button does. Choosing a brand hides every
 * logo and rifle, copies that entry's dates into the bar, and shows only the chosen entry. In
 * finale mode, sign-in first posts a JSON request to the server and continues only on a pass code.
 * Qualify mode goes straight to the online, login and pellet checks before switching level and
 * camera.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class specialTour_composition : MonoBehaviour {
    public Animator ani;
    public menuMaster MM;
    public string brands;
    public specialTour_BAR jalratoBAR;
    /// <summary>
    /// Indexed by month minus one, so the twelve slots cover months 1 to 12, and a tour month
    /// outside that range would throw.
    /// </summary>
    public monthindicator[] month_indicator = new monthindicator[12];
    public triggerInMenu trig;
    public MeshRenderer tourDescript;
    public GameObject specialTourBar;
    public GameObject calendar;
    public bool tour_month_ok;
    public bool tour_available;
    /// <summary>
    /// Set by CheckTournamentAvailability, read by ExecuteButton, and copied into the level's
    /// gamemode when sign-in succeeds.
    /// </summary>
    public string tournament_mode = "none";
    public int actual_tournament;
    public tour_elementos[] tour;
    public bool debug = true;

    public virtual void Start() {
    }
    /// <summary>
    /// Assumes the tournament starts and ends in the same month. For example, start_day 3, end_day
    /// 9, month 5 and year Y give "3.5.Y - 9.5.Y".
    /// </summary>
    public virtual string GetLCD_dates_SPECIAL_QUALIFY() {
        string _Date_start = tour[actual_tournament].start_day + "." + tour[actual_tournament].month + "." + tour[actual_tournament].year;
        string _Date_end = tour[actual_tournament].end_day + "." + tour[actual_tournament].month + "." + tour[actual_tournament].year;
        return _Date_start + " - " + _Date_end;
    }
    public virtual IEnumerator CheckTournamentAvailability() {
        Dbg("checking for special tournaments data");
        tour_month_ok = false;
        // The first tour whose month matches wins and the loop stops. If none matches,
        // actual_tournament keeps whatever value it had before.
        for (int i = 0; i < tour.Length; i++) {
            if (tour[i].month == MM.persist.server.server_dateTime.Month) {
                Dbg("we found tournament in tournaments array");
                Dbg("tourn month: [" + tour[i].month + "] now month: [" + MM.persist.server.server_dateTime.Month + "]");
                actual_tournament = i;
                tour_month_ok = true;
                break;
            }
        }
        jalratoBAR.AssembleTourData();
        while (!jalratoBAR.is_setup) yield return null;
        if (tour_month_ok) {
            // The finale day is tested first, so it takes precedence when both day flags are true.
            if (jalratoBAR.finale_day_ok) {
                Dbg("month and qualification day is available.. WE SHOOT FINALE");
                tournament_mode = "finale";
            } else if (jalratoBAR.tour_day_ok) {
                Dbg("month and finale day is available.. WE SHOOT QUALIFICATION");
                tournament_mode = "qualify";
            } else {
                Dbg("month and game day is NOT available.. WE SHOOT NOT");
                tournament_mode = "none";
            }
        } else {
            Dbg("it is not tour month .. we show calendar");
            tournament_mode = "none";
        }
        // Reached in every branch, so the calendar is recoloured whatever mode was chosen.
        SetCalendarView();
    }
    /// <summary>
    /// Compares months only, ignoring the year: earlier months turn red, the current month cyan,
    /// and later months green. Each call wraps the existing text in another colour tag, so repeated
    /// calls nest tags around the earlier ones.
    /// </summary>
    public virtual void SetCalendarView() {
        Dbg("pofarbaj brojeve na kalendaru acordingly");
        for (int i = 0; i < tour.Length; i++) {
            month_indicator[tour[i].month - 1].indicator = true;
            if (tour[i].month < MM.persist.server.server_dateTime.Month) {
                month_indicator[tour[i].month - 1].indicator_text.text = "<color=red>" + month_indicator[tour[i].month - 1].indicator_text.text + "</color>";
            } else if (tour[i].month == MM.persist.server.server_dateTime.Month) {
                month_indicator[tour[i].month - 1].indicator_text.text = "<color=cyan>" + month_indicator[tour[i].month - 1].indicator_text.text + "</color>";
            } else {
                month_indicator[tour[i].month - 1].indicator_text.text = "<color=green>" + month_indicator[tour[i].month - 1].indicator_text.text + "</color>";
            }
        }
    }
    public virtual void ShowMenu() {
        ani.SetTrigger("open");
    }
    public virtual void HideMenu() {
        ani.SetTrigger("close");
    }
    public virtual void SetForTournamentBrandAndShow(string brand) {
        SetForTournamentBrand(brand);
        CheckIfTourAvailableInThisMonth();
        ShowMenu();
    }
    /// <summary>
    /// Maps the month to a tour index, and waits one second after the brand is set up before
    /// starting the open animation.
    /// </summary>
    public virtual IEnumerator SetForTournamentBrandAndShow(int mnt, triggerInMenu _trig) {
        trig = _trig;
        int brand = ReturnIDfromMonth(mnt);
        SetForTournamentBrand(tour[brand].name);
        CheckIfTourAvailableInThisMonth();
        yield return new WaitForSeconds(1f);
        ShowMenu();
    }
    /// <summary>
    /// There is no break, so the last matching index wins, and 0 is returned when nothing matches.
    /// For example, months [5,5,9] with mnt 5 give 1, and mnt 7 gives 0.
    /// </summary>
    public virtual int ReturnIDfromMonth(int mnt) {
        int id = 0;
        for (int i = 0; i < tour.Length; i++) {
            if (tour[i].month == mnt) {
                id = i;
            }
        }
        return id;
    }
    public virtual void CheckIfTourAvailableInThisMonth() {
        int thisMonth = MM.persist.server.server_dateTime.Month;
        for (int i = 0; i < tour.Length; i++) {
            if (tour[i].month == thisMonth) {
            }
        }
    }
    public virtual void SetForTournamentBrand(int brand) {
        SetForTournamentBrand(tour[brand].name);
    }
    /// <summary>
    /// The string is mapped to a fixed index from 0 to 2 by one of three literal names, not by
    /// searching tour. This means the entries' order must match those cases, and the overloads that
    /// pass tour[i].name depend on the names matching exactly.
    /// </summary>
    public virtual void SetForTournamentBrand(string brand) {
        AllInvisible();
        Dbg("hide background items");
        // Fires before the switch, so the camera moves even for an unknown brand, which leaves
        // every logo and rifle hidden.
        MM.cam_menu.anim.SetTrigger("to_play");
        bool _show = false;
        int id = 0;
        switch (brand) {
            case "Walther":
                id = 0;
                _show = true;
                break;
            case "Anshutz":
                id = 1;
                _show = true;
                break;
            case "Feinwerkbau":
                id = 2;
                _show = true;
                break;
            default:
                Dbg("unknown tournamet brand inserted");
                break;
        }
        if (_show) {
            jalratoBAR.tourinfo.start_day = tour[id].start_day;
            jalratoBAR.tourinfo.end_day = tour[id].end_day;
            jalratoBAR.tourinfo.finale_days = tour[id].finale;
            jalratoBAR.tourinfo.month = tour[id].month;
            jalratoBAR.tourinfo.year = tour[id].year;
            // Day and month come from the server time, so the bar judges availability against the
            // server date rather than the device clock.
            jalratoBAR.my_day = MM.persist.server.server_dateTime.Day;
            jalratoBAR.my_month = MM.persist.server.server_dateTime.Month;
            // Rebuilt only after all tourinfo fields are copied, so the bar works from the newly
            // selected entry.
            jalratoBAR.AssembleTourData();
            MakeVisible(id);
        }
    }
    /// <summary>
    /// Runs before MakeVisible so that only one entry's logo and rifle stay active.
    /// </summary>
    public virtual void AllInvisible() {
        for (int i = 0; i < tour.Length; i++) {
            tour[i].logo.SetActive(false);
            tour[i].rifle.SetActive(false);
        }
    }
    public virtual void MakeVisible(int i) {
        tour[i].logo.SetActive(true);
        tour[i].rifle.SetActive(true);
    }
    /// <summary>
    /// Only "back" and "sign_in" are handled, and any other string just logs.
    /// </summary>
    public virtual void ExecuteButton(string which) {
        Dbg("should execute this button: " + which);
        switch (which) {
            case "back":
                CloseSpecialMenu();
                break;
            case "sign_in":
                Debug.Log("chekiraj online jel vec user pucao special ili je qvalifikacija");
                if(tournament_mode == "qualify") {
                    TrySignInToSpecialTournament();
                } else if (tournament_mode == "finale") {
                    StartCoroutine(CheckOnlineIFCanGoShoot());
                } else {
                    MM.gameObject.SendMessage("SetQuestionSpecial", "Tournament not started yet");
                }
                break;
        }
    }
    /// <summary>
    /// Builds the request by string concatenation. It holds the server hash, game name and version,
    /// command check_pass, the hall type from level.dvorana, the player id, the month, and a fixed
    /// limit of 2000 sent as a string.
    /// </summary>
    public virtual string ComposeQuestion_JSON(int mnt) {
        base_server server = MM.persist.server;
        string _type = MM.persist.level.dvorana;
        string _text = "{\n";
        _text += "\t\"SERVER\":{\n";
        _text += "\t\t\"hash\":\"" + server.serverKEY + "\",\n";
        _text += "\t\t\"game_name\":\"" + server.gameName + "\",\n";
        _text += "\t\t\"game_version\":\"" + server.gameVersion + "\",\n";
        _text += "\t\t\"command\":\"check_pass\",\n";
        _text += "\t\t\"options\":{\n";
        _text += "\t\t\t\"type\":\"" + _type + "\",\n";
        _text += "\t\t\t\"user_id\":\"" + MM.persist.savefile.PLAYER_ID + "\",\n";
        _text += "\t\t\t\"for_month\":\"" + mnt + "\",\n";
        _text += "\t\t\t\"with_limit\":\"" + 2000 + "\"\n";
        _text += "\t\t}\n";
        _text += "\t}\n";
        _text += "}";
        return _text;
    }
    /// <summary>
    /// Posts the JSON as form field UNITY_json to serverURL plus the path returned for
    /// "get_scores". A transport error shows the offline question and stops.
    /// </summary>
    public virtual IEnumerator CheckOnlineIFCanGoShoot() {
        Debug.Log("cheking if we can go shoot at special!!!");
        string json = ComposeQuestion_JSON(MM.persist.server.server_dateTime.Month);
        Debug.Log(json);
        WWWForm _form = new WWWForm();
        _form.AddField("UNITY_json", json);
        string checkScorePath = MM.persist.server.GetMePath("get_scores");
        string URL_checkScore = MM.persist.server.serverURL + checkScorePath;
        WWW _w_chkscr = new WWW(URL_checkScore, _form);
        yield return _w_chkscr;
        if (_w_chkscr.error != null) {
            Dbg("server connection faul .. no access at all");
            MM.gameObject.SendMessage("ShowQuestion", "server_offline_play");
            yield break;
        } else {
            // Index 1 of the decoded reply is logged as a message, and index 2 is the status code
            // that chooses the branch.
            string[] _ret = MM.prase.Decompose_TournamentPass(_w_chkscr.text);
            switch (_ret[2]) {
                case "0": // werte nicht bestanden
                    Dbg(_ret[1]);
                    MM.gameObject.SendMessage("SetQuestionSpecial", "Can Not shoot finale, qualification not passed");
                    break;

                case "1": // werte bestanden finalteilnahme
                    Dbg(_ret[1]);
                    MM.gameObject.SendMessage("SetQuestionSpecial", "Qualification passed");
                    Dbg("starting special tournament loading");
                    // This is the only code that continues into the local sign-in checks, and
                    // unrecognised codes fall to default and do nothing.
                    TrySignInToSpecialTournament();
                    break;

                case "2":
                    Dbg(_ret[1]);
                    MM.gameObject.SendMessage("SetQuestionSpecial", "Qualification not passed");
                    break;

                case "3": // finale bereits ausgetragen
                    Dbg(_ret[1]);
                    MM.gameObject.SendMessage("SetQuestionSpecial", "You already shot finale for this Tournament");
                    break;
                default:
                    break;
            }
            yield break;
        }
    }
    /// <summary>
    /// Both the online and the logged-in flags must be true, and when either is false the method
    /// returns without showing the player anything.
    /// </summary>
    public virtual void TrySignInToSpecialTournament() {
        bool ok = true;
        if (!MM.persist.server.is_online) {
            ok = false;
        }
        if (!MM.persist.server.user_logged_in) {
            ok = false;
        }
        Debug.Log("... checking if we have enough pellets");
        if (ok) {
            // The threshold is inclusive: 20 pellets pass and 19 show the missing_pellets
            // question. No pellets are deducted here.
            if (MM.persist.savefile.PLAYER_PELLETS >= 20) {
                Debug.Log("\t\t- we have enough pellets so we can continue");
                MM.persist.level.LEVEL = "2_SHOOT";
                // Hands "qualify" or "finale" to the shooting level, which is how that level knows
                // which tournament phase to run.
                MM.persist.level.gamemode = tournament_mode;
                HideMenu();
                MM.cam_menu.anim.SetTrigger("to_play_hall");
            } else {
                Debug.Log("\t\t- no pellets so we can not continue");
                MM.gameObject.SendMessage("ShowQuestion", "missing_pellets");
            }
        }
    }
    /// <summary>
    /// Reverses ShowMenu with the close trigger and sends the menu camera its exit trigger.
    /// </summary>
    public virtual void CloseSpecialMenu() {
        Dbg("show background items");
        HideMenu();
        MM.cam_menu.anim.SetTrigger("exit");
    }
    /// <summary>
    /// Messages are prefixed with the GameObject name and the class tag, and are dropped when debug
    /// is false, which starts as true.
    /// </summary>
    public virtual void Dbg(string msg) {
        if (debug) {
            Debug.Log(this.gameObject.name + ".[specialTour_composition] " + msg);
        }
    }
}
