/*
 * Runs the profile screen: the player edits name, age, country and team fields, and the entries
 * are posted to the server to create a profile, or an existing profile is fetched and shown.
 * Starter sets up the fields and asks the server whether a profile exists, which decides between
 * edit mode and a read-only loaded view. Button presses arrive through ExecuteButtonCommand; inPUT
 * records which field is active, and Update polls keyboard or mouse each frame for that field.
 * CREATING_PROFILE marks a request in progress and blocks the done command meanwhile.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class profileMenu : MonoBehaviour
{
    public GAME_INIT main;
    /// <summary>
    /// Active field plus one: 0 none, 1 name, 2 age, 3 country; Update and ExecuteButtonCommand
    /// both switch on it.
    /// </summary>
    public int inPUT;

    /// <summary>
    /// Working copy of the age, parsed again from inputi[1].tData before each change.
    /// </summary>
    public int ageint;

    /// <summary>
    /// Indexed by position: 0 name, 1 age, 2 country, 3 team; the create request reads them in this
    /// order.
    /// </summary>
    public InputMesh[] inputi;

    public GameObject messageObject;
    public TextMesh messageText;

    public string FUNCTION;

    /// <summary>
    /// Set while a server request runs; done is ignored while it is true.
    /// </summary>
    public bool CREATING_PROFILE;

    public GameObject teamButton;
    public GameObject teamOptions;

    public bool BUTTONS_ENABLED = true;

    public GameObject visualities;

    /// <summary>
    /// True when the server allows creating a profile; only then do the name, age and country
    /// commands do anything.
    /// </summary>
    public bool type_is_edit = false;

    /// <summary>
    /// Mouse position at the previous age-drag frame, the origin for the next horizontal delta.
    /// </summary>
    public Vector3 lastPos;

    public loadedoptionsdisplay loded;

    public void Starter()
    {
        // Throws FormatException if the age field does not hold a whole number, before any other
        // setup runs.
        ageint = System.Int32.Parse(inputi[1].tData);

        SetAgeText(ageint);

        SetInputs();

        // Runs after the fields are set up; it hides the visuals until the server answers.
        StartCoroutine(CheckProfileExistance());

    
    }

    public void SetInputs()
    {
        for (int i=0; i<inputi.Length; i++)
        {
            // Each selector gets its own material copy, so changing one field's highlight color
            // leaves other renderers that shared the starting material unchanged; oColor keeps the
            // starting color for restoring.
            inputi[i].selektorMaterial = Object.Instantiate(inputi[i].selektor.GetComponent<Renderer>().sharedMaterial) as Material;
            inputi[i].selektor.GetComponent<Renderer>().sharedMaterial = inputi[i].selektorMaterial;
            inputi[i].oColor = inputi[i].selektorMaterial.color;
        }

        inputi[0].tMesh.text = "input name here (<color=green>username</color>)?";
    }

    public void ExecuteButtonCommand(string comm)
    {
        int FI = 0;

        // A field is active: restore its color and close it, then switch only if the press targets
        // another field. Pressing the active field's button again just closes it; with age active
        // (2), country maps to 3 and opens, and non-field commands map to 0 and always run.
        if (inPUT > 0)
        {
            FI = inPUT - 1;
            int FI_x = inputi[FI].type;
            print("User updated field [" + inputi[FI].name + "] of type [" + inputi[FI].typez[FI_x] + "] : " + inputi[FI].tData);

            if (commToinPUT(comm) != inPUT)
            {
                inputi[FI].selektorMaterial.color = inputi[FI].oColor;
               inPUT = 0;
              StartCoroutine(SwitchToInPUT(comm, FI));
            }
            else
            {
                inputi[FI].selektorMaterial.color = inputi[FI].oColor;
                inPUT = 0;
            }

            
        }
        else
        {
            // Nothing is active: clear any shown message, then run the command.
            HideDaMessage();
            StartCoroutine(SwitchToInPUT(comm, FI));
        }
    }

    public IEnumerator SwitchToInPUT(string comm, int FI)
    {
        // In edit mode the field commands are handled too; otherwise only team, done and continue
        // are, and field commands fall to the unknown branch.
        if (type_is_edit == true)
        {
            switch (comm)
            {
                case "name":
                    inPUT = 1;
                    // The device name fills the name field only the first time; once edited, the
                    // entered value is kept.
                    if (inputi[inPUT - 1].edited == false)
                    {
                        inputi[inPUT - 1].tData = "" + SystemInfo.deviceName;
                        inputi[inPUT - 1].edited = true;
                    }
                    break;
                case "age":
                    lastPos = Input.mousePosition;
                    ageint = System.Int32.Parse(inputi[1].tData);
                    // inPUT becomes 2 only after this frame ends, so AgeFieldUpdate first reads
                    // the mouse on a later frame, measured from lastPos.
                    yield return new WaitForEndOfFrame();
                    inPUT = 2;
                    break;
                case "country":
                    inputi[2].tData = "";
                    // The country field is emptied and highlighted until FinishSelectingCountry
                    // delivers a choice.
                    inputi[2].selektorMaterial.color = inputi[2].eColor;
                    inPUT = 3;
                    ShowCountrySelector();
                    break;
                case "team":
                    TryShowTEAMOptions();
                    break;
                case "join_team":
                    TryShowJOINwindow();
                    break;
                case "create_team":
                    TryShowCREATEwindow();
                    break;
                case "cancel_team":
                    TryHideTeamOptions();
                    break;
                case "age_take":
                    ageint = System.Int32.Parse(inputi[1].tData);
                    // One step down through SetAgeText, which ignores results outside 4 to 132,
                    // e.g. at 4 age_take leaves the age at 4.
                    ageint--;
                    SetAgeText(ageint);
                    break;
                case "age_add":
                    ageint = System.Int32.Parse(inputi[1].tData);
                    ageint++;
                    SetAgeText(ageint);
                    break;
                case "done":
                    // Skipped while a request is running, so repeated presses do not post twice.
                    if (CREATING_PROFILE == false)
                    {
                        StartCoroutine(CreateProfile());
                    }
                    break;
                default:
                    // Unknown commands also close any active field.
                    Debug.Log("unknown command bro!");
                    inPUT = 0;
                    yield break;
            }

        }
        else
        {
            switch (comm)
            {
                case "team":
                    TryShowTEAMOptions();
                    break;
                case "join_team":
                    TryShowJOINwindow();
                    break;
                case "create_team":
                    TryShowCREATEwindow();
                    break;
                case "cancel_team":
                    TryHideTeamOptions();
                    break;
                case "done":
                    if (CREATING_PROFILE == false)
                    {
                        StartCoroutine(CreateProfile());
                    }
                    break;
                case "continue":
                    Debug.Log("goes into main room now!");
                    break;
                default:
                    Debug.Log("unknown command bro!");
                    inPUT = 0;
                    yield break;
            }
        }
    }

    /// <summary>
    /// Swaps the team button for its options panel and highlights the team field.
    /// </summary>
    public void TryShowTEAMOptions()
    {
        teamButton.SetActive(false);
        teamOptions.SetActive(true);
        inputi[3].selektorMaterial.color = inputi[3].eColor;
    }

    public void TryHideTeamOptions()
    {
        teamButton.SetActive(true);
        teamOptions.SetActive(false);
        inputi[3].selektorMaterial.color = inputi[3].oColor;
    }

    public void TryShowJOINwindow()
    {

    }
    public void TryShowCREATEwindow()
    {

    }

    public void ShowCountrySelector()
    {
        // Needs an active object tagged countryInfo with a countrySelectorGUI; FindWithTag returns
        // null otherwise and the GetComponent call then throws a NullReferenceException.
        GameObject CS_GObject = GameObject.FindWithTag("countryInfo");
        countrySelectorGUI CS_gui = (countrySelectorGUI)CS_GObject.GetComponent(typeof(countrySelectorGUI));

        profileEditorTable profEdit = (profileEditorTable)this.gameObject.GetComponent(typeof(profileEditorTable));

        CS_gui.StartSelection(profEdit, this.gameObject);
    }
    /// <summary>
    /// Completes a country choice: stores and shows it, marks the field edited and clears inPUT,
    /// ending state 3.
    /// </summary>
    public void FinishSelectingCountry(string country)
    {
        inputi[2].selektorMaterial.color = inputi[2].oColor;
        inputi[2].edited = true;
        inPUT = 0;
        inputi[2].tData = country;
        inputi[2].tMesh.text = inputi[2].tData;

        Debug.Log("country " + country + " selected");
    }

    /// <summary>
    /// name, age, country and team give 1 to 4; any other command gives 0, which never equals an
    /// active inPUT.
    /// </summary>
    public int commToinPUT(string comm)
    {
        int cin = 0;
        switch (comm)
        {
            case "name":
               cin = 1;
                break;
            case "age":
                cin =2;
                break;
            case "country":
                cin = 3; 
                break; 
            case "team":
                cin = 4;
                break;
        }

        return cin;
    }

    public void Update()
    {
        // Runs each frame: 1 reads typed characters into the name field, 2 tracks the age drag, 3
        // and 4 do nothing here.
        switch (inPUT)
        {
            case 0:
                break;
            case 1:
                InputFieldUpdate(0);
                // Requested on every frame while the name field is active.
                TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default, false, false, true);
                break;
            case 2:
                AgeFieldUpdate();
                break;
            case 3:
                break;
            case 4:
                break;
            default:
                Debug.Log("unknown command bro!");
                break;
        }
    }

    public void AgeFieldUpdate()
    {
       // Releasing the button ends the age edit and restores the field color.
       if (Input.GetMouseButtonUp(0))
        {
            inputi[1].selektorMaterial.color = inputi[1].oColor;

            inPUT = 0;

           
        }
        else if (Input.GetMouseButton(0))
        {

           // Horizontal movement since the previous frame, scaled by 0.1 and truncated toward
           // zero: 25 px gives +2, -15 px gives -1, 9 px gives 0.
           Vector3 mouse_delta = Input.mousePosition - lastPos;

            int age_step = (int)(mouse_delta.x * 0.1f);
            ageint = System.Int32.Parse(inputi[1].tData);

            Debug.Log("delta X : " + mouse_delta.x + "[" + age_step + "]");

            // lastPos moves every frame even when no step is taken, so motion under 10 px per
            // frame never changes the age.
            lastPos = Input.mousePosition;

            if (age_step >=1 || age_step <=-1)
            {
                ageint += age_step;
            
                SetAgeText(ageint);

            }

            inputi[1].selektorMaterial.color = inputi[1].eColor;
        }

        

    }

    public void SetAgeText(int ag)
    {
        // Only 4 to 132 are accepted; other values leave tData and the label unchanged, so the
        // next parse brings ageint back.
        if (ag > 3 && ag < 133)
        {
            inputi[1].tData = "" + ag;
            inputi[1].tMesh.text = inputi[1].tData;
        }
    }

    public void InputFieldUpdate(int FI)
    {
        inputi[FI].selektorMaterial.color = inputi[FI].eColor;

        char pressed;
        // Handles every character typed this frame: backspace deletes, Enter or Return commits and
        // closes the field, anything else appends.
        foreach (char c  in Input.inputString)
        {
            pressed = c;

            if (pressed == "\b" [0])
            {
                if (inputi[FI].tData.Length != 0)
                {
                    inputi[FI].tData = inputi[FI].tData.Substring(0, inputi[FI].tData.Length - 1);
                    // Type 1 fields keep a parallel mask in tFals, one star per character, trimmed
                    // and extended together with tData.
                    if (inputi[FI].type == 1)
                    {
                        inputi[FI].tFals = inputi[FI].tFals.Substring(0, inputi[FI].tFals.Length - 1);
                    }
                }
            }
            else if (pressed == "\n"[0] || pressed == "\r"[0])
            {
                int FI_x = inputi[FI].type;
                print("User updated field [" + inputi[FI].name + "] of type [" + inputi[FI].typez[FI_x] + "] : " + inputi[FI].tData);

                inputi[FI].selektorMaterial.color = inputi[FI].oColor;

                inputi[FI].edited = true;
                inPUT = 0;
            }
            else
            {
                inputi[FI].tData += pressed;
                if (inputi[FI].type == 1)
                {
                    inputi[FI].tFals += "*";
                }
            }
        }//ENDING ForEach

        // Type 1 shows the mask, every other type the plain text.
        if (inputi[FI].type == 1)
        {
            inputi[FI].tMesh.text = inputi[FI].tFals;
        }
        else
        {

            inputi[FI].tMesh.text = inputi[FI].tData;
        }
    }

    public void ProceedIfCan()
    {

    }

    public void ShowDaMessage(string msg)
    {
        messageText.text = msg;
        messageObject.SetActive(true);
    }
    public void HideDaMessage()
    {
        messageText.text = string.Empty;
        messageObject.SetActive(false);
    }

    public void CheckForOnlineAccount()
    {

    }

    /// <summary>
    /// Posts the four field values with the server key, user id and game version as action
    /// addprofile; CREATING_PROFILE is set first so done cannot start a second post.
    /// </summary>
    public IEnumerator CreateProfile()
    {
        main.ShowLoader();
        CREATING_PROFILE = true;
        //Make a form
        WWWForm FORM = new WWWForm();
        //Fill the form

        FORM.AddField("PHP_hash", main.persist.server.serverKEY);

        FORM.AddField("PHP_user_id", main.USER.dbID);

        FORM.AddField("PHP_nickname", inputi[0].tData);
        FORM.AddField("PHP_age", inputi[1].tData);
        FORM.AddField("PHP_country", inputi[2].tData);
        FORM.AddField("PHP_team_id", inputi[3].tData);

        FORM.AddField("PHP_gameVersion", main.persist.server.gameVersion);

        FORM.AddField("PHP_action", "addprofile");


        string go_path = "/php/profiler.php";

        string URL = main.persist.server.serverURL +  go_path;

        WWW w = new WWW(URL, FORM);
        yield return w;

        string echoBack = null;

        //MAKE QUESTION HERE:
        if (w.error == null)
        {
            // The first part of the reply picks the branch; the BadGameVersion, PROFILECREATED and
            // USEREXISTS branches read t[1], so those replies need a colon.
            string[] t = w.text.Split(':');

            if (t[0] == "BadGameVersion")
            {
                Debug.Log("Game Version [" + t[1] + "]is different from the php page");
                //FAILED
                main.HideLoader();
            }
            else if (t[0] == "PROFILECREATED")
            {
                // Records a created profile in PlayerPrefs; CREATING_PROFILE stays true here, as
                // after BadGameVersion, so later done presses are ignored.
                PlayerPrefs.SetInt("so_createdp", 1);
                echoBack = "Player Profile Created: " + inputi[0].tData;
                ShowDaMessage(echoBack);
                Debug.Log("Player Connected: " + main.USER.name + "... with extract: " + t[1]);
                main.HideLoader();
            }
            else if (t[0] == "USEREXISTS")
            {
                echoBack = "THAT USER ALREADY EXISTS!";
                ShowDaMessage(echoBack);
                Debug.Log(echoBack + " : " + t[1]);
                CREATING_PROFILE = false;
                main.HideLoader();
            }
            else
            {
                echoBack = w.text;
                ShowDaMessage(echoBack);
                Debug.Log("CallBack from PHP: " + echoBack);
                CREATING_PROFILE = false;

                main.HideLoader();
            }

            w.Dispose();
        }
        else
        {
            Debug.Log(w.error);
            //FAILED
            echoBack = "Connection to the Server cannot be established!";
            ShowDaMessage(echoBack);
            CREATING_PROFILE = false;

            main.HideLoader();
            w.Dispose();
        }
    }

    /// <summary>
    /// Asks profiler_check.php with action check whether this user already has a profile, keeping
    /// the visuals hidden and CREATING_PROFILE set until a reply arrives; CANCREATE and
    /// unrecognized replies open edit mode, ISCREATED keeps read-only mode and chains a fetch.
    /// </summary>
    public IEnumerator CheckProfileExistance()
    {
        Debug.Log("checking online if user has created profile");
        visualities.SetActive(false);
        CREATING_PROFILE = true;
        //Make a form
        WWWForm FORM = new WWWForm();
        //Fill the form

        FORM.AddField("PHP_hash", main.persist.server.serverKEY);

        FORM.AddField("PHP_gameVersion", main.persist.server.gameVersion);

        FORM.AddField("PHP_user_id", main.USER.dbID);


        FORM.AddField("PHP_action", "check");


        string go_path = "/php/profiler_check.php";

        string URL = main.persist.server.serverURL +go_path;

        WWW w = new WWW(URL, FORM);
        yield return w;

        string echoBack = null;

        //MAKE QUESTION HERE:
        if (w.error == null)
        {
            string[] t = w.text.Split(':');

            // This reply and a connection failure are the only outcomes that leave the visuals
            // hidden.
            if (t[0] == "BadGameVersion")
            {
                echoBack = "BadGameVersion";
                Debug.Log("Game Version [" + t[1] + "]is different from the php page");
                //FAILED
                ShowDaMessage(echoBack);

                CREATING_PROFILE = false;

                main.HideLoader();
            }
            else  if (t[0] == "CANCREATE")
            {
                Debug.Log("No profile found .. we should create one now...");
                type_is_edit = true;
                CREATING_PROFILE = false;
                visualities.SetActive(true);
                main.HideLoader();
            }
            else if (t[0] == "ISCREATED")
            {
                Debug.Log("Profile found, we should load it up, and set all into class now");
                type_is_edit = false;
                CREATING_PROFILE = false;
                // The loader stays up here; ProceedWithLoadingUser takes it down when the fetch
                // ends.
                visualities.SetActive(true);
                //SECOND CONNECTION TO GET INFO
                StartCoroutine(ProceedWithLoadingUser());
            }
            else
            {
                echoBack = w.text;
                Debug.Log("CallBack from PHP: " + echoBack);

                type_is_edit = true;
                CREATING_PROFILE = false;
                visualities.SetActive(true);
                main.HideLoader();
            }



            w.Dispose();
        }
        else
        {
            Debug.Log(w.error);
            //FAILED
            echoBack = "Connection to the Server cannot be established!";
            ShowDaMessage(echoBack);
            CREATING_PROFILE = false;

            main.HideLoader();
            w.Dispose();
        }
    }

    /// <summary>
    /// Second request to the same page, with action fetch; on SUCCESS only the text between the
    /// first and second ':' of the reply reaches ShowLoadedProfile.
    /// </summary>
    public IEnumerator ProceedWithLoadingUser()
    {
        main.ShowLoader();

        Debug.Log("checking online if user has created profile");
        visualities.SetActive(false);
        CREATING_PROFILE = true;
        //Make a form
        WWWForm FORM = new WWWForm();
        //Fill the form

        FORM.AddField("PHP_hash", main.persist.server.serverKEY);

        FORM.AddField("PHP_gameVersion", main.persist.server.gameVersion);

        FORM.AddField("PHP_user_id", main.USER.dbID);


        FORM.AddField("PHP_action", "fetch");


        string go_path = "/php/profiler_check.php";

        string URL = main.persist.server.serverURL + go_path;

        WWW w = new WWW(URL, FORM);
        yield return w;

        if (w.error == null)
        {
            string[] t = w.text.Split(':');

            if (t[0] == "BadGameVersion")
            {
                //FAILED
           
                Debug.Log("Game Version [" + t[1] + "]is different from the php page");
                CREATING_PROFILE = false;

                main.HideLoader();
            }
            else if (t[0] == "SUCCESS")
            {
                Debug.Log(t[0] + "!  (read data below)\n<-- READ BEGIN\n" + t[1] + "\n<-- READ DONE");
                // On success CREATING_PROFILE stays true and the edit visuals stay hidden, leaving
                // the loaded-profile panel in view.
                ShowLoadedProfile(t[1]);

                main.HideLoader();
            }
            else if (t[0] == "ERROR")
            {
                Debug.Log(t[0] + "! " + t[1]);
                CREATING_PROFILE = false;
                visualities.SetActive(true);
                main.HideLoader();
            }
                
            else
            {
                // An unrecognized reply falls back to edit mode.
                type_is_edit = true;
                CREATING_PROFILE = false;
                visualities.SetActive(true);
                main.HideLoader();
            }

            w.Dispose();
        }
        else
        {
            Debug.Log(w.error);
            CREATING_PROFILE = false;
            visualities.SetActive(true);

            main.HideLoader();
            w.Dispose();


        }
    

    }

    /// <summary>
    /// Reads newline-separated lines: 0 the name, 2 the country and 10 the team, so the text needs
    /// at least eleven lines or the indexing throws.
    /// </summary>
    public void ShowLoadedProfile(string ms)
    {
        string[] lines = ms.Split("\n"[0]);

        loded.LoadedProfileObject.SetActive(true);

        loded.LoadedProfile_name.text = lines[0];
        loded.LoadedProfile_country.text = lines[2];
        loded.LoadedProfil_team.text = lines[10];
    }
}
