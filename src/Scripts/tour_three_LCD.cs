/*
 * Fills a summary panel with the player's own entry and up to three other rows from one board.
 * Each Compose_three_* call colours its tab label green, writes a fixed title and passes the array
 * to Compose_three_ScreenView. That method clears every text mesh before filling them. The first
 * entry goes into the _p meshes; the other rows are appended as newline-separated lines to the _s
 * meshes. Scores without a decimal point get ".0" added.
 */
using System;

using UnityEngine;

[Serializable]
public class tour_three_LCD : MonoBehaviour
{
	public TextMesh naslov;
	public TextMesh naslov_datum;
	public TextMesh info;
	/// <summary>
	/// The _s meshes gather one line per row, so all of them must be cleared together to keep the
	/// columns aligned.
	/// </summary>
	public TextMesh name_s;
	public TextMesh country_s;
	public TextMesh score_s;
	public TextMesh rank_s;
	public TextMesh name_p;
	public TextMesh country_p;
	public TextMesh score_p;
	public TextMesh rank_p;

	/// <summary>
	/// Tab labels; ColorisePosition turns the selected one green and the others white.
	/// </summary>
	public TextMesh MQ;
	public TextMesh MF;
	public TextMesh SQ;
	public TextMesh SF;

	public bool debug = true;

	// Use this for initialization
	public virtual void Start ()
	{
		
	}

	public virtual void Compose_three_MQ(_Leaderboard_detail [] data)
	{
		this.Dbg("composing monthly qualify table three");
		ColorisePosition("MQ");
		naslov.text = "(Q) Qualification - monthly tournament";
		Compose_three_ScreenView(data);
	}

	public virtual void Compose_three_MF(_Leaderboard_detail [] data)
	{
		this.Dbg("composing monthly finale table three");
		ColorisePosition("MF");
		naslov.text = "(F) Finale - monthly tournament";
		Compose_three_ScreenView(data);
	}

	public virtual void Compose_three_SQ(_Leaderboard_detail [] data)
	{
		this.Dbg("composing special qualify table three");
		ColorisePosition("SQ");
		naslov.text = "(Q) Qualification - special tournament";
		Compose_three_ScreenView(data);
	}

	public virtual void Compose_three_SF(_Leaderboard_detail [] data)
	{
		this.Dbg("composing special finale table three");
		ColorisePosition("SF");
		naslov.text = "(F) Finale - special tournament";
		Compose_three_ScreenView(data);
	}
	
	/// <summary>
	/// Needs a non-null array. Entry 0 is shown as the player; at most three more rows follow, and
	/// the last of them is always the final entry of the array. With 10 entries: data[0] is the
	/// player, then data[1] and data[2], and then data[9].
	/// </summary>
	public virtual void Compose_three_ScreenView(_Leaderboard_detail [] data)
	{
		CleanTextItems();

		int tLen = 4;

		if ( data.Length < 4)
		{
			tLen = data.Length;
		}

		for ( int i = 0; i < tLen; i++)
		{
			if ( i == 0)
			{
				AddStuffInTextMeshes_player(data[i].name, data[i].country, data[i].score, data[i].rank.ToString());
			}
			else
			{
				string xName = null;

				// The last slot skips to the array's end. With exactly 4 entries this is data[3]
				// anyway; with 2 it is data[1].
				if ( i == (tLen - 1))
				{
					this.Dbg("adding last player in list");
					int dLen = (data.Length - 1);
					AddStuffInTextMeshes_rest(data[dLen].name, data[dLen].country, data[dLen].score, data[dLen].rank.ToString());
				}
				else
				{
					// A row whose name equals the player's entry name is wrapped in a yellow
					// colour tag.
					if ( data[0].name == data[i].name)
					{
						xName = "<color=yellow>" + data[i].name + "</color>";
					}
					else
					{
						xName = data[i].name;
					}
					AddStuffInTextMeshes_rest(xName, data[i].country, data[i].score, data[i].rank.ToString());
				}
			}
		}
	}

	/// <summary>
	/// A score equal to the text "null" marks a player with no result; this row then shows "not
	/// participated" and blank fields.
	/// </summary>
	public virtual void AddStuffInTextMeshes_player (string nme, string con, string scr, string rnk)
	{
		if ( scr == "null" )
		{
			name_p.text = "not participated";
			country_p.text = string.Empty;
			score_p.text = string.Empty;
			rank_p.text = string.Empty;
		}
		else
		{
			name_p.text = nme;
			country_p.text = "<" + con + ">";
			score_p.text = ProcessZeroScore(scr);
			rank_p.text = rnk + ". "; 
		}
	}
	
	/// <summary>
	/// Appends instead of replacing, so CleanTextItems must run before a new table is composed.
	/// </summary>
	public virtual void AddStuffInTextMeshes_rest (string nme, string con, string scr, string rnk)
	{
		name_s.text = name_s.text + nme + "\n";
		country_s.text = country_s.text + "<" + con + ">"  + "\n";
		score_s.text = score_s.text + ProcessZeroScore(scr) + "\n"; ;
		rank_s.text = rank_s.text + rnk + ". " + "\n";
	}

	public virtual void ColorisePosition( string pos)
	{
		switch ( pos )
		{
			case "MQ":
			{
				MQ.color = Color.green;
				MF.color = Color.white;
				SQ.color = Color.white;
				SF.color = Color.white;
			}
			break;
			case "MF":
			{
				MQ.color = Color.white;
				MF.color = Color.green;
				SQ.color = Color.white;
				SF.color = Color.white;
			}
			break;
			case "SQ":
			{
				MQ.color = Color.white;
				MF.color = Color.white;
				SQ.color = Color.green;
				SF.color = Color.white;
			}
			break;
			case "SF":
			{
				MQ.color = Color.white;
				MF.color = Color.white;
				SQ.color = Color.white;
				SF.color = Color.green;
			}
			break;
			default:
			{
				this.Dbg("unknown button commad for colorising: " + pos);
			}
			break;
		}
	}
	
	public virtual void CleanTextItems()
	{
		name_p.text = string.Empty;
		country_p.text = string.Empty;
		score_p.text = string.Empty;
		rank_p.text = string.Empty;
		
		name_s.text = string.Empty;
		country_s.text = string.Empty;
		score_s.text = string.Empty;
		rank_s.text = string.Empty;
	}

	/// <summary>
	/// "42" becomes "42.0"; "3.5" is returned as is. A null score would throw.
	/// </summary>
	public virtual string ProcessZeroScore(string scr)
	{
		if ( scr.Contains(".") )
		{
			return scr;
		}
		else
		{
			return (scr + ".0");
		}
	}

	public virtual void Dbg( string msg)
	{
		if ( debug){
			Debug.Log(gameObject.name + ".[tour_threeLCD] " + msg );
		}
	}
}
