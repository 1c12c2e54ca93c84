using UnityEngine;

[System.Serializable] //prijavice se u Unityu kao zasebna klasa
public class menuUserManagement_button : MonoBehaviour {
    //SECTION //OBJECT REFERENCING

    public menuUserManagement MUM;




    //SECTION //VARIJABLES
    public string function_to_call; //from UI



    //SECTION //INIT FUNCTIONS
    public virtual void Start() {
    
    }


	//SECTION //MOUSE DETECTION FUNCTIONS

        public virtual void OnMouseDown() {
            // Calls the method on MUM's GameObject by name; no receiver makes Unity log an error.
            MUM.SendMessage(function_to_call);
        }
	
}
