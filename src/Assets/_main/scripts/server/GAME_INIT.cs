/*
 * Chooses the first input screen at start-up from saved flags. Start hides every input layer,
 * optionally deletes all PlayerPrefs, waits for the end of the frame and records the device name,
 * then shows the agreement layer if terms were not agreed, else login if HAS_SET_ONLINE is set,
 * else registration. InputLayers is indexed by position: 0 agreement, 1 register, 2 login, 3
 * profile.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GAME_INIT : MonoBehaviour
{
	public GameObject LOADER_anim;

	public float SWITCH_TIMER;

	public bool CLEARPREFS;

	public string sysName;

	public bool serverOnline;

	public bool docsOnline;

	public base_user USER;

	public bool AGREED;

	public GameObject[] InputLayers;

	public persistence persist;

	public GAME_INIT()
	{
		this.SWITCH_TIMER = 2f;
		this.USER = new base_user();
	}

	public virtual IEnumerator Start()
	{
		this.TurnAllInputLayersOff();
		if (this.CLEARPREFS)
		{
			this.ClearAllPrefs();
		}
		yield return new WaitForEndOfFrame();
		this.sysName = SystemInfo.deviceName;
		this.CheckAgreement();
	}

	public virtual void ClearAllPrefs()
	{
		PlayerPrefs.DeleteAll();
	}

	public virtual void ShowLoader()
	{
		this.LOADER_anim.SetActive(true);
	}

	public virtual void HideLoader()
	{
		this.LOADER_anim.SetActive(false);
	}

	public virtual void CheckAgreement()
	{
		if (this.persist.savefile.HAS_AGREED_TO_TERMS != 0)
		{
			Debug.Log("agreed prefs found .. proceeding to account creation screen");
			this.CheckCreated();
		}
		else
		{
			this.Show_Agreement();
			// Only this path hides the loader; the other paths leave it as it was.
			this.HideLoader();
		}
	}

	public virtual void CheckCreated()
	{
		if (this.persist.savefile.HAS_SET_ONLINE != 0)
		{
			this.Show_Login();
		}
		else
		{
			this.Show_Register();
		}
	}

	public virtual void TurnAllInputLayersOff()
	{
		for (int i = 0; i < this.InputLayers.Length; i++)
		{
			this.InputLayers[i].SetActive(false);
		}
	}

	public virtual void ProceedToAccountCreation()
	{
		// The agreement is written to save data before registration is shown, so a later start
		// skips the agreement screen.
		this.persist.savefile.HAS_AGREED_TO_TERMS = 1;
		Debug.Log("user has agreed to EULA, writing that state");
		this.persist.WriteSaveData();
		this.TurnAllInputLayersOff();
		this.Show_Register();
	}

	public virtual void TrySwitchToProfile()
	{
		this.TurnAllInputLayersOff();
		this.Show_Profile();
	}

	public virtual void Show_Agreement()
	{
		this.InputLayers[0].SetActive(true);
	}

	public virtual void Show_Register()
	{
		this.InputLayers[1].SetActive(true);
	}

	public virtual void Show_Login()
	{
		this.InputLayers[2].SetActive(true);
	}

	public virtual void Show_Profile()
	{
		this.InputLayers[3].SetActive(true);
		this.InputLayers[3].SendMessage("Starter");
	}

	public virtual void Show_ProfileLoaded()
	{
	}

	public virtual void Update()
	{
	}
}
