/*
 * Plain serializable row of name, rank, rating, nation and birth year.
 */
using UnityEngine;

[System.Serializable()]
public class worldrank_infos {
	public string NAME;
	public string RANK;
	public int RATING;
	public string NATION;
	public int BIRTHYEAR;
}
