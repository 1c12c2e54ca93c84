/*
 * Runs the loading screen. Unless INIT is set, Start takes the persistence singleton, sets the
 * language, fills the player level texts, starts an async load of the saved level when load_level
 * is set, and spawns a random gun preview. While the load runs, a coroutine mirrors its progress
 * onto a percent text and the x scale of a bar.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class levelLoader : MonoBehaviour
{
	public string level;

	public int loadProgress;

	public TextMesh textInfo;

	public Transform percentageBar;

	public bool INIT;

	public Animator anim;

	public bool load_level;

	public gunPreviewLoader gun_preview;

	public persistence persist;

	public TextMesh welcomeText;

	public TextMesh infomatrixText;

	public TextMesh arrayText;

	public levelLoader()
	{
		this.load_level = true;
	}

	public void Start()
	{
		if (!this.INIT)
		{
			this.InitiatePersistenceLoad();
			this.anim.SetTrigger("loaderGO");
		}
	}

	/// <summary>
	/// When persistence.instance is null, no texts are set and no scene load starts.
	/// </summary>
	public void InitiatePersistenceLoad()
	{
		this.persist = persistence.instance;
		if (this.persist != null)
		{
			SWC_LangSet.instance.lang_int = this.persist.languageID;
			this.AssembleInfoTexts();
			this.GetLevelValue();
			this.gun_preview.LoadRandomGUN();
		}
	}

	public void GetLevelValue()
	{
		if (this.load_level)
		{
			this.StartCoroutine(this.LoadLevelBy(this.persist.level.LEVEL));
		}
	}

	public void StartLoadingFirstLevel()
	{
		this.StartCoroutine(this.LoadLevelBy(this.level));
	}

	public IEnumerator LoadLevelBy(string name)
	{
		AsyncOperation loadAsync = Application.LoadLevelAsync(name);
		while (!loadAsync.isDone)
		{
			// Progress 0.5 gives the text "50 %" and a bar x scale of 0.5, so a full bar is a
			// scale of 1.
			this.loadProgress = (int)(loadAsync.progress * 100f);
			Vector3 progressScale = this.percentageBar.localScale;
			progressScale.x = loadAsync.progress;
			this.percentageBar.localScale = progressScale;
			this.textInfo.text = this.loadProgress + " %";
			yield return null;
		}
	}

	public void AssembleInfoTexts()
	{
		// PLAYER_LEVEL is shifted down by one so level names index from 0; for PLAYER_LEVEL 2,
		// pbefore is 1 and the next level shown is 2.
		int pbefore = this.persist.savefile.PLAYER_LEVEL - 1;
		string p_lvl = SWC_LangSet.instance.GetPlayerLevelTranslate(pbefore);
		string welcomestring = string.Format(SWC_LangSet.instance.Current["TaskUpdate"]["LoaderPlayerLevel"].ToString(), pbefore, p_lvl);
		string infomatrixstring = null;
		// Index 3 is treated as the top level, so only lower levels read the score dependency of
		// player_levels[pbefore + 1].
		if (pbefore != 3)
		{
			string p_lvl_2 = SWC_LangSet.instance.GetPlayerLevelTranslate(pbefore + 1);
			string scr = this.AddDotOnScore(this.persist.options.player_levels[pbefore + 1].dependency.ToString());
			infomatrixstring = string.Format(SWC_LangSet.instance.Current["TaskUpdate"]["LoaderNextScore"].ToString(), scr, p_lvl_2);
		}
		else
		{
			infomatrixstring = SWC_LangSet.instance.Current["TaskUpdate"]["LoaderNoNextLevel"].ToString();
		}
		this.welcomeText.text = welcomestring;
		this.infomatrixText.text = infomatrixstring;
		this.arrayText.text = this.ColoriseLevelsArray(pbefore);
	}

	public string AddDotOnScore(string scr)
	{
		// A score with no dot gets ".0" appended, so "1500" becomes "1500.0".
		if (scr.Contains("."))
		{
			return "<color=green>" + scr + "</color>";
		}
		return "<color=green>" + scr + ".0</color>";
	}

	public string ColoriseLevelsArray(int currentLevel)
	{
		string tbl = string.Empty;
		// Four lines for levels 0 to 3, each prefixed with its index; only the line equal to
		// currentLevel is green.
		for (int i = 0; i < 4; i++)
		{
			if (i == currentLevel)
			{
				tbl = tbl + i + "<color=green>" + SWC_LangSet.instance.GetPlayerLevelTranslate(i) + "</color>\n";
			}
			else
			{
				tbl = tbl + i + "<color=red>" + SWC_LangSet.instance.GetPlayerLevelTranslate(i) + "</color>\n";
			}
		}
		return tbl;
	}
}
