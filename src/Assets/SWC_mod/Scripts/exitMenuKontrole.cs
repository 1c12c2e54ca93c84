/*
 * Turns menu button calls into Animator triggers. The special tournament and practice entries also
 * write the chosen hall, level and game mode into the shared persistence object.
 */
using UnityEngine;

[System.Serializable]
public class exitMenuKontrole : MonoBehaviour {

	public Animator anim;
    public persistence persist;

    /// <summary>
    /// AssignPersistence has to run before ExecuteSpecialTournament or ExecutePractice, because
    /// both of them write through persist.
    /// </summary>
    public void AssignPersistence(persistence per){
        persist = per;
        Debug.Log("exit triggers has now persistence assigned");
    }

	public void ExecuteTournament(){
        anim.SetTrigger("show_tourOptions"); 
	}

	public void ExecuteSpecialTournament(){
        anim.SetTrigger("show_special");
        persist.level.dvorana = "championship";
	}

	public void ExecuteFriendplay(){  
        anim.SetTrigger("show_friendOptions"); 
	}

	public void ExecuteHideMenu(){  
        anim.SetTrigger("show_back"); 
	}

	public void ExecutePractice(){  
        anim.SetTrigger("show_practice"); 
        persist.level.LEVEL     = "2_SHOOT";
        persist.level.dvorana   = "practice";
        persist.level.gamemode  = "training";
	}

}
