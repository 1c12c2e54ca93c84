/*
 * Copies the save file reached through MM.persist into six text meshes when SetMeStats is called,
 * formatting both scores with one decimal place and translating the player level through
 * SWC_LangSet.
 */
using UnityEngine;

[System.Serializable]
public class detail_STATS_LCD : MonoBehaviour
{
    public menuMaster MM;

    public TextMesh name_t;
    public TextMesh last_t;
    public TextMesh best_t;
    public TextMesh level_t;
    public TextMesh level_i;
    public TextMesh finalist_t;

    public virtual void  SetMeStats (){ 
		name_t.text 		= MM.persist.savefile.PLAYER_NAME;
		last_t.text 		= MM.persist.savefile.LAST_SCORE.ToString("F1");
		best_t.text 		= MM.persist.savefile.BEST_SCORE.ToString("F1");
		
		// The translator is given PLAYER_LEVEL minus one, so level 1 asks for index 0 while the
		// plain label below still shows "LEVEL 1".
		level_t.text 		= SWC_LangSet.instance.GetPlayerLevelTranslate(MM.persist.savefile.PLAYER_LEVEL-1);
		level_i.text 		= "LEVEL "+ MM.persist.savefile.PLAYER_LEVEL;
		finalist_t.text		= MM.persist.savefile.TOURNAMENTS_FINISHED + " times";
	}
}
