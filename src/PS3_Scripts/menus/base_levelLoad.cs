/*
 * Serializable holder of four strings: level, dvorana, gamemode and full game name.
 */
using UnityEngine;

[System.Serializable]
public class base_levelLoad{

   public string LEVEL;
   public string dvorana;
   public string gamemode;
   public string full_gamename; 
	
	}
