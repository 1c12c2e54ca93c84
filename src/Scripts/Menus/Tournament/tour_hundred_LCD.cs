/*
 * Fills a leaderboard screen's text columns from an array of leaderboard entries. Four entry
 * points set the title, fixed or passed in, then share Compose_hudred_ScreenView. That method
 * clears the columns, sizes the slider to the entry count, hands entry 0 to the player method and
 * writes every later entry as one appended line in each column.
 */
using System;
using UnityEngine;

[System.Serializable]
public class tour_hundred_LCD : MonoBehaviour
{
    public TextMesh naslov;
    public TextMesh naslov_datum;

    public TextMesh name_s;
    public TextMesh country_s;
    public TextMesh score_s;
    public TextMesh rank_s;

    public TextMesh name_p;
    public TextMesh country_p;
    public TextMesh score_p;
    public TextMesh rank_p;

    public tour_hundred_slider THS;


    public void Compose_hundred_MQ(_Leaderboard_detail[] data, string titl)
    {
        this.naslov.text = titl;

        Compose_hudred_ScreenView(data);
    }

    public void Compose_hundred_MF(_Leaderboard_detail[] data, string titl)
    {
        this.naslov.text = titl;

        Compose_hudred_ScreenView(data);
    }

    public void Compose_hundred_SQ(_Leaderboard_detail[] data)
    {
        this.naslov.text = "(Q) Qualification - special tournament";

        Compose_hudred_ScreenView(data);
    }

    public void Compose_hundred_SF(_Leaderboard_detail[] data)
    {
        this.naslov.text = "(F) Finale - special tournament";

        Compose_hudred_ScreenView(data);
    }

    //shared function
    public void Compose_hudred_ScreenView(_Leaderboard_detail[] data)
    {
        CleanTextItems();

        // Sized with the full count, entry 0 included; a null array throws here.
        this.THS.PreSetupSlider(data.Length);

        for (int i = 0; i < data.Length; i++)
        {
                if (i == 0)
                {
                    AddStuffInTextMeshes_player(data[i].name, data[i].country, ProcessZeroScore(data[i].score), data[i].rank.ToString());
                }
                else
                {
                    //check is player just row on list
                    string nm = null;
                    // A later row whose name equals entry 0's is marked, e.g. abc is shown as
                    // <abc>.
                    if (data[0].name == data[i].name)
                    {
                        nm = "<" + data[i].name + ">";
                    }
                    else
                    {
                        nm = data[i].name;
                    }

                    AddStuffInTextMeshes_rest(nm, data[i].country, ProcessZeroScore(data[i].score), data[i].rank.ToString());
                }
        }
    }

    /// <summary>
    /// Guarantees a decimal point: 12 becomes 12.0 while 12.5 is kept; the score must not be null,
    /// since Contains is called on it.
    /// </summary>
    public string ProcessZeroScore(string scr)
    {
        if (scr.Contains("."))
        {
            return scr;
        }

        return scr + ".0";
    }

    public void AddStuffInTextMeshes_player(string nme, string con, string scr, string rnk)
    {
    }

    /// <summary>
    /// Appends instead of replacing, so CleanTextItems must run first or rows from the previous
    /// call remain; a rank of 7 is shown as "7. ".
    /// </summary>
    public void AddStuffInTextMeshes_rest(string nme, string con, string scr, string rnk)
    {
        this.name_s.text = this.name_s.text + nme + "\n";
        this.country_s.text = this.country_s.text + "<" + con + ">" + "\n";
        this.score_s.text  =  this.score_s.text +  scr + "\n";
        this.rank_s.text = this.rank_s.text + rnk + ". " + "\n";
    }

    /// <summary>
    /// Resets only the four columns that later rows are appended to.
    /// </summary>
    public void CleanTextItems()
    {
        this.name_s.text = string.Empty;
        this.country_s.text = string.Empty;
        this.score_s.text = string.Empty;
        this.rank_s.text = string.Empty;
    }
}
