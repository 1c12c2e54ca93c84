/*
 * Draws the immediate-mode welcome, login, account-creation and message screens for the
 * user-management menu. Each screen comes in three copies (small, mid, big) that differ only in
 * rich-text font size, label heights and vertical offsets. Every method reads layout values
 * (center_gui, field_width, right_button_w) from the shared MUM reference and writes typed entries
 * and screen flags back to it. They must run inside an OnGUI pass with MUM assigned. Their buttons
 * close the screen, step back to MUM.back_window, or hand off to MUM.TryLoginUser or
 * MUM.TryCreateNewAccount.
 */
using UnityEngine;

//===========================================================
[System.Serializable] //prijavice se u Unityu kao zasebna klasa
public class menuUserManagementGUI : MonoBehaviour {

    #region VARIJABLES
    /// <summary>
    /// Shared controller that supplies layout values and message text and receives the entries and
    /// flags; it must be assigned before any GUI method runs, since every one dereferences it and,
    /// in most cases, MUM.PET as well.
    /// </summary>
    public menuUserManagement MUM;

    /// <summary>
    /// Display strings set in the Inspector; the mid and big variants wrap them in size 33 or 45
    /// rich-text tags, while the small login, create and message forms use them unwrapped.
    /// </summary>
    public string welcome_message;
    public string continue_button;
    public string back_button;
    public string login_button;
    public string email_text;
    public string password_text;
    public string re_password_text;
    #endregion

    #region STANDARD METHODS
    //===========================================================
    public virtual void  Start (){
	
	}
    #endregion

    #region GUI RELATED

    /*###########################################################
     * 
     * HELLO GUI
     * 
     * 
     * *///!SECTION

    /*---------------------------------------------------------*/
    public virtual void helloGUI_small() {
        // GUI.depth orders this behaviour's OnGUI drawing against other behaviours; a larger value
        // draws further back.
        GUI.depth = 10;
        // The box spans the full screen height and reaches 20 px past each side of the field
        // column: with center_gui 400 and field_width 300 it covers x 380 to 720.
        GUI.Box(new Rect(MUM.center_gui - 20, 0, MUM.field_width + 40, Screen.height), "<size=20>"+welcome_message+"</size>", "Button");
        // Right-hand button geometry is x = Screen.width - right_button_w + 10 and width
        // right_button_w - 10, so its right edge meets the screen edge: 1280 - 200 + 10 = 1090,
        // plus 190 gives 1280. Its top sits at Screen.height / 2 in integer division.
        if(GUI.Button(new Rect(Screen.width - MUM.right_button_w +10, Screen.height / 2, MUM.right_button_w - 10, 40), "<size=20>"+continue_button+"</size>", "Button")) {
            // Continue only closes the screen: it clears both flags and starts no request.
            MUM.show_input_screen = false;
            MUM.PET.message_is_shown = false;
        }
    }


    /// <summary>
    /// Same as the small welcome screen, with size 33 text.
    /// </summary>
    public virtual void helloGUI_mid() {
        GUI.depth = 10;
        GUI.Box(new Rect(MUM.center_gui - 20, 0, MUM.field_width + 40, Screen.height), "<size=33>"+welcome_message+"</size>", "Button");
        if(GUI.Button(new Rect(Screen.width - MUM.right_button_w +10, Screen.height / 2, MUM.right_button_w - 10, 40), "<size=33>"+continue_button+"</size>", "Button")) {
            MUM.show_input_screen = false;
            MUM.PET.message_is_shown = false;
        }
    }


    /// <summary>
    /// Same layout with size 45 text; only this variant's continue button is 55 px tall instead of
    /// 40.
    /// </summary>
    public virtual void helloGUI_big() {
        GUI.depth = 10;
        GUI.Box(new Rect(MUM.center_gui - 20, 0, MUM.field_width + 40, Screen.height), "<size=45>"+welcome_message+"</size>", "Button");
        if(GUI.Button(new Rect(Screen.width - MUM.right_button_w + 10, Screen.height / 2, MUM.right_button_w - 10, 55), "<size=45>"+continue_button+"</size>", "Button")) {
            MUM.show_input_screen = false;
            MUM.PET.message_is_shown = false;
        }
    }




    /// <summary>
    /// Login form whose fields edit the save file's mail and password values in place, so whatever
    /// is typed stays in MUM.PET.persist.savefile even if login is never attempted.
    /// </summary>
    public virtual void LoginUserGUI_small() {                                              // GUI for LOGIN USER method

        GUI.Label(new Rect(MUM.center_gui - 20, 50, MUM.field_width + 40, 25), email_text, "Button");
        // TextField returns the edited string, so assigning it back is what keeps the typing; the
        // last argument caps input at 25 characters.
        MUM.PET.persist.savefile.PLAYER_MAIL = GUI.TextField(new Rect(MUM.center_gui, 70, MUM.field_width, 40), MUM.PET.persist.savefile.PLAYER_MAIL, 25);
        GUI.Label(new Rect(MUM.center_gui - 20, 130, MUM.field_width + 40, 25), password_text, "Button");
        // PasswordField masks each character with 'x' (the first char of the literal) and also
        // caps input at 25.
        MUM.PET.persist.savefile.PLAYER_PASS = GUI.PasswordField(new Rect(MUM.center_gui, 150, MUM.field_width, 40), MUM.PET.persist.savefile.PLAYER_PASS, "x"[0], 25);

        // The back button starts at the left screen edge and is 20 px narrower than the right-hand
        // one (right_button_w - 30 against - 10).
        if(GUI.Button(new Rect(0, Screen.height / 2, MUM.right_button_w- 30, 40), back_button, "Button")) {
            MUM.show_input_screen = false;
            MUM.PET.message_is_shown = false;
        }
        if(GUI.Button(new Rect(Screen.width - MUM.right_button_w + 10, Screen.height / 2, MUM.right_button_w - 10, 40), login_button, "Button")) {
            // The flag is cleared before TryLoginUser runs, so any value that call assigns to it
            // is the one left for the next frame.
            MUM.PET.message_is_shown = false;
            MUM.TryLoginUser();
        }
        // Full-screen empty button in the Box style, drawn after every other control of this form;
        // its click result is ignored.
        GUI.Button(new Rect(0, 0, Screen.width, Screen.height), "", "Box");
    }

    /// <summary>
    /// Same behaviour as the small form, with size 33 labels 55 px tall and the fields moved down
    /// to y 200 and 350.
    /// </summary>
    public virtual void LoginUserGUI_mid() {    // GUI for LOGIN USER method

        GUI.Label(new Rect(MUM.center_gui - 20, 150, MUM.field_width + 40, 55), "<size=33>"+email_text+"</size>", "Button");
        MUM.PET.persist.savefile.PLAYER_MAIL = GUI.TextField(new Rect(MUM.center_gui, 200, MUM.field_width, 40), MUM.PET.persist.savefile.PLAYER_MAIL, 25);
        GUI.Label(new Rect(MUM.center_gui - 20, 300, MUM.field_width + 40, 55), "<size=33>"+password_text+"</size>", "Button");
        MUM.PET.persist.savefile.PLAYER_PASS = GUI.PasswordField(new Rect(MUM.center_gui, 350, MUM.field_width, 40), MUM.PET.persist.savefile.PLAYER_PASS, "x"[0], 25);

        if(GUI.Button(new Rect(0, Screen.height / 2, MUM.right_button_w- 30, 55), "<size=33>"+back_button+"</size>", "Button")) {
            MUM.show_input_screen = false;
            MUM.PET.message_is_shown = false;
        }
        if(GUI.Button(new Rect(Screen.width - MUM.right_button_w + 10, Screen.height / 2, MUM.right_button_w - 10, 55), "<size=33>"+login_button+"</size>", "Button")) {
            MUM.PET.message_is_shown = false;
            MUM.TryLoginUser();
        }

        GUI.Button(new Rect(0, 0, Screen.width, Screen.height), "", "Box");
    }

    /// <summary>
    /// Same positions as the mid form, with size 45 text.
    /// </summary>
    public virtual void LoginUserGUI_big() {    // GUI for LOGIN USER method

        GUI.Label(new Rect(MUM.center_gui - 20, 150, MUM.field_width + 40, 55), "<size=45>"+email_text+"</size>", "Button");
        MUM.PET.persist.savefile.PLAYER_MAIL = GUI.TextField(new Rect(MUM.center_gui, 200, MUM.field_width, 40), MUM.PET.persist.savefile.PLAYER_MAIL, 25);
        GUI.Label(new Rect(MUM.center_gui - 20, 300, MUM.field_width + 40, 55), "<size=45>"+password_text+"</size>", "Button");
        MUM.PET.persist.savefile.PLAYER_PASS = GUI.PasswordField(new Rect(MUM.center_gui, 350, MUM.field_width, 40), MUM.PET.persist.savefile.PLAYER_PASS, "x"[0], 25);

        if(GUI.Button(new Rect(0, Screen.height / 2, MUM.right_button_w- 30, 55), "<size=45>"+back_button+"</size>", "Button")) {
            MUM.PET.message_is_shown = false;
            MUM.show_input_screen = false;
        }
        if(GUI.Button(new Rect(Screen.width - MUM.right_button_w + 10, Screen.height / 2, MUM.right_button_w - 10, 55), "<size=45>"+login_button+"</size>", "Button")) {
            MUM.PET.message_is_shown = false;
            MUM.TryLoginUser();
        }

        GUI.Button(new Rect(0, 0, Screen.width, Screen.height), "", "Box");
    }

    /// <summary>
    /// Unlike the login form, this edits MUM.user_mail, user_pass and rept_pass and leaves the save
    /// file untouched, and it adds a repeat-password field at y 220.
    /// </summary>
    public virtual void CreateUserGUI_small() {                                            // GUI for SIGNIN USER method
        GUI.depth = 10;
        GUI.Label(new Rect(MUM.center_gui - 20, 50, MUM.field_width + 40, 25), email_text, "Button");
        MUM.user_mail = GUI.TextField(new Rect(MUM.center_gui, 70, MUM.field_width, 40), MUM.user_mail, 25);
        GUI.Label(new Rect(MUM.center_gui - 20, 130, MUM.field_width + 40, 25), password_text, "Button");
        MUM.user_pass = GUI.PasswordField(new Rect(MUM.center_gui, 150, MUM.field_width, 40), MUM.user_pass, "x"[0], 25);
        GUI.Label(new Rect(MUM.center_gui - 20, 200, MUM.field_width + 40, 25), re_password_text, "Button");
        MUM.rept_pass = GUI.PasswordField(new Rect(MUM.center_gui, 220, MUM.field_width, 40), MUM.rept_pass, "x"[0], 25);
        
        if(GUI.Button(new Rect(0, Screen.height / 2, MUM.right_button_w - 30, 40), back_button, "Button")) {
            MUM.PET.message_is_shown = false;
            MUM.show_input_screen = false;
        }
        if(GUI.Button(new Rect(Screen.width - MUM.right_button_w + 10, Screen.height / 2, MUM.right_button_w - 10, 40), continue_button, "Button")) {
            MUM.PET.message_is_shown = false;
            // Continue starts the account request; the back button only closes the screen.
            MUM.TryCreateNewAccount();
        }
    }

    /// <summary>
    /// Size 33 labels; the fields sit at y 170, 300 and 450 and both buttons are 60 px tall.
    /// </summary>
    public virtual void CreateUserGUI_mid() {                                              // GUI for SIGNIN USER method
        GUI.depth = 10;
        GUI.Label(new Rect(MUM.center_gui - 20, 120, MUM.field_width + 40, 55), "<size=33>"+email_text+"</size>", "Button");
        MUM.user_mail = GUI.TextField(new Rect(MUM.center_gui, 170, MUM.field_width, 40), MUM.user_mail, 25);
        GUI.Label(new Rect(MUM.center_gui - 20, 250, MUM.field_width + 40, 55), "<size=33>"+password_text+"</size>", "Button");
        MUM.user_pass = GUI.PasswordField(new Rect(MUM.center_gui, 300, MUM.field_width, 40), MUM.user_pass, "x"[0], 25);
        GUI.Label(new Rect(MUM.center_gui - 20, 400, MUM.field_width + 40, 55), "<size=33>"+re_password_text+"</size>", "Button");
        MUM.rept_pass = GUI.PasswordField(new Rect(MUM.center_gui, 450, MUM.field_width, 40), MUM.rept_pass, "x"[0], 25);
        
        if(GUI.Button(new Rect(0, Screen.height / 2, MUM.right_button_w - 30, 60), "<size=33>"+back_button+"</size>", "Button")) {
            MUM.PET.message_is_shown = false;
            MUM.show_input_screen = false;
        }
        if(GUI.Button(new Rect(Screen.width - MUM.right_button_w + 10, Screen.height / 2, MUM.right_button_w - 10, 60), "<size=33>"+continue_button+"</size>", "Button")) {
            MUM.PET.message_is_shown = false;
            MUM.TryCreateNewAccount();
        }
    }


    /// <summary>
    /// Size 45 labels, with the password pair moved down to y 300/350 and the repeat pair to
    /// 500/550.
    /// </summary>
    public virtual void CreateUserGUI_big() {   
        GUI.depth = 10;
        GUI.Label(new Rect(MUM.center_gui - 20, 120, MUM.field_width + 40, 55), "<size=45>"+email_text+"</size>", "Button");
        MUM.user_mail = GUI.TextField(new Rect(MUM.center_gui, 170, MUM.field_width, 40), MUM.user_mail, 25);
        GUI.Label(new Rect(MUM.center_gui - 20, 300, MUM.field_width + 40, 55), "<size=45>"+password_text+"</size>", "Button");
        MUM.user_pass = GUI.PasswordField(new Rect(MUM.center_gui, 350, MUM.field_width, 40), MUM.user_pass, "x"[0], 25);
        GUI.Label(new Rect(MUM.center_gui - 20, 500, MUM.field_width + 40, 55), "<size=45>"+re_password_text+"</size>", "Button");
        MUM.rept_pass = GUI.PasswordField(new Rect(MUM.center_gui, 550, MUM.field_width, 40), MUM.rept_pass, "x"[0], 25);
        
        if(GUI.Button(new Rect(0, Screen.height / 2, MUM.right_button_w - 30, 60), "<size=45>"+back_button+"</size>", "Button")) {
            MUM.PET.message_is_shown = false;
            MUM.show_input_screen = false;
        }
        if(GUI.Button(new Rect(Screen.width - MUM.right_button_w + 10, Screen.height / 2, MUM.right_button_w - 10, 60), "<size=45>"+continue_button+"</size>", "Button")) {
            MUM.PET.message_is_shown = false;
            MUM.TryCreateNewAccount();
        }
    }






    /*###########################################################
     * 
     * SHOW MESSAGE
     * 
     * 
     * *///!SECTION

    /*---------------------------------------------------------*/
    public virtual void ShowMessageGUI_small() {

        // Title and content both come from MUM; appending an empty string turns a null title into
        // an empty label.
        GUI.Label(new Rect(MUM.center_gui - 20, 50, MUM.field_width + 40, 25), MUM.message_title + "", "Button");
        GUI.Label(new Rect(MUM.center_gui - 20, 80, MUM.field_width + 40, 200), MUM.message_content, "Button");
        
        GUI.depth = 10;
        // The unbraced if guards the whole following if, so the back button is neither drawn nor
        // clickable unless show_back is true.
        if(MUM.show_back)
        if(GUI.Button(new Rect(0, Screen.height / 2, MUM.right_button_w - 30, 40), back_button, "Button")) {
            // Back keeps the message flag set and switches MUM.shown_window to back_window,
            // returning to the earlier window instead of closing the input screen.
            MUM.PET.message_is_shown = true;
            MUM.shown_window = MUM.back_window;

        }
        // Likewise hidden unless show_forward is true; continue closes the screen and clears the
        // message flag.
        if(MUM.show_forward)
        if(GUI.Button(new Rect(Screen.width - MUM.right_button_w + 10, Screen.height / 2, MUM.right_button_w - 10, 40), continue_button, "Button")) {
            MUM.PET.message_is_shown = false;
            MUM.show_input_screen = false;
        }


    }


    /// <summary>
    /// Size 33 text, with a 65 px title label, 100 px of content at y 120 and 55 px buttons.
    /// </summary>
    public virtual void ShowMessageGUI_mid() {

        GUI.Label(new Rect(MUM.center_gui - 20, 50, MUM.field_width + 40, 65), "<size=33>"+MUM.message_title+"</size>", "Button");
        GUI.Label(new Rect(MUM.center_gui - 20, 120, MUM.field_width + 40, 100), "<size=33>"+MUM.message_content+"</size>", "Button");
        
        GUI.depth = 10;
        if(MUM.show_back)
        if(GUI.Button(new Rect(0, Screen.height / 2, MUM.right_button_w - 30, 55), "<size=33>"+back_button+"</size>", "Button")) {
            MUM.PET.message_is_shown = true;
            MUM.shown_window = MUM.back_window;

        }
        if(MUM.show_forward)
        if(GUI.Button(new Rect(Screen.width - MUM.right_button_w + 10, Screen.height / 2, MUM.right_button_w - 10, 55), "<size=33>"+continue_button+"</size>", "Button")) {
            MUM.PET.message_is_shown = false;
            MUM.show_input_screen = false;
        }


    }

    /// <summary>
    /// Size 45 text, with both labels moved down by 50 px and 55 px buttons.
    /// </summary>
    public virtual void ShowMessageGUI_big() {

        GUI.Label(new Rect(MUM.center_gui - 20, 100, MUM.field_width + 40, 55), "<size=45>"+MUM.message_title+"</size>", "Button");
        GUI.Label(new Rect(MUM.center_gui - 20, 170, MUM.field_width + 40, 200), "<size=45>"+MUM.message_content+"</size>", "Button");
        
        GUI.depth = 10;
        if(MUM.show_back)
        if(GUI.Button(new Rect(0, Screen.height / 2, MUM.right_button_w - 30, 55), "<size=45>"+back_button+"</size>", "Button")) {
            MUM.PET.message_is_shown = true;
            MUM.shown_window = MUM.back_window;

        }
        if(MUM.show_forward)
        if(GUI.Button(new Rect(Screen.width - MUM.right_button_w + 10, Screen.height / 2, MUM.right_button_w - 10, 55), "<size=45>"+continue_button+"</size>", "Button")) {
            MUM.PET.message_is_shown = false;
            MUM.show_input_screen = false;
        }


    }


    #endregion

}
