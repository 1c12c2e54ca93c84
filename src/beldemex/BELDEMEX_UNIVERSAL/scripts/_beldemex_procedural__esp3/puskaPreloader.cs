/*
 * Places a gun model in the scene from a list of preset slots. ExecuteGUNpreloading picks the
 * slot, using the override index when OVERRIDE_GUN_LOAD is set. PutGunInPlace then instantiates
 * that slot's prefab under this object, sets layer 8, sends SET_AS_MASTER, and registers its
 * pozicije_cam child with the gamemaster. If there is a slave preloader, it clones the new
 * instance and sends SET_AS_SLAVE. PopamtiPozicije records each slot's current transform for later
 * placement.
 */
using UnityEngine;

[System.Serializable]
public class puskapamtipoz
{
	public GameObject objekt;
	public GameObject prefab;
	
	public Vector3 	 A_pozicija;
	public Vector3   L_pozicija;
	public Quaternion rotacija;
	public Vector3		velicina;

}

[System.Serializable]
public class puskaPreloader : MonoBehaviour 
{
	public int selektirana;
	public puskapamtipoz[] puska;
	public bool slave, has_slave;
	public puskaPreloader slave_preloader;

	/// <summary>
	/// When true, the index passed to ExecuteGUNpreloading is ignored and OVERRIDE_GUN_TO_LOAD is
	/// loaded instead.
	/// </summary>
	public bool OVERRIDE_GUN_LOAD = true;
	public int OVERRIDE_GUN_TO_LOAD = 9;

	public GameObject nishan_cam;

	public bool debug = true;

	public virtual void Start()
	{
	}

	public virtual void ExecuteGUNpreloading(int i)
	{
		if (OVERRIDE_GUN_LOAD)
		{
			selektirana = OVERRIDE_GUN_TO_LOAD;
		}
		else
		{
			selektirana = i;
		}
		PutGunInPlace();
	}
	
	public virtual void PutGunInPlace()
	{
		GameObject REFincludes = GameObject.FindWithTag("GAMEMASTER");
		gamemaster REFgamemaster = (gamemaster) REFincludes.GetComponent(typeof(gamemaster));

		// The old object's world position is read before objekt is replaced, so the slot must
		// already hold an object; the new instance ends up at that position, not at A_pozicija.
		Vector3 tmp = puska[selektirana].objekt.transform.position;

		Dbg("LOADING gun from disk...");

		puska[selektirana].objekt = Instantiate(puska[selektirana].prefab, puska[selektirana].A_pozicija, puska[selektirana].rotacija) as GameObject;
		puska[selektirana].objekt.transform.position = tmp;
		puska[selektirana].objekt.transform.parent = this.transform;
		puska[selektirana].objekt.transform.localScale = puska[selektirana].velicina;
		puska[selektirana].objekt.layer = 8;

		puska[selektirana].objekt.SendMessage("SET_AS_MASTER");

		// Only direct children get layer 8 and are searched for pozicije_cam; deeper descendants
		// keep their own layer.
		foreach (Transform child in puska[selektirana].objekt.transform)
		{
			child.gameObject.layer = 8;

			if (child.gameObject.name == "pozicije_cam") 
			{
				REFgamemaster.pozicije_setup_cam = child.gameObject;
				REFgamemaster.gcam_setup = (gun_cameraSetup) REFgamemaster.pozicije_setup_cam.GetComponent(typeof(gun_cameraSetup));
			}
		}

		if (has_slave)
		{
			Dbg("ok, we have slave .. sending message for preload there");
			slave_preloader.TakeThisGun(puska[selektirana].objekt, selektirana);
		}

	}

	public virtual void TakeThisGun(GameObject ob, int sel)
	{
		selektirana = sel;

		// Clones the master's live instance rather than the prefab, so any state already set on it
		// is copied too.
		puska[selektirana].objekt = Instantiate(ob, puska[selektirana].A_pozicija, puska[selektirana].rotacija) as GameObject;

		puska[selektirana].objekt.SendMessage("SET_AS_SLAVE", nishan_cam);

		puska[selektirana].objekt.transform.parent = this.transform;
		puska[selektirana].objekt.transform.localScale = puska[selektirana].velicina;

		Dbg("slave has loaded gun too!");
	}

	public virtual void PopamtiPozicije()
	{
		for(int i = 0; i < puska.Length; i++)
		{
			puska[i].A_pozicija = puska[i].objekt.transform.position;
			puska[i].L_pozicija = puska[i].objekt.transform.localPosition;
			puska[i].velicina = puska[i].objekt.transform.localScale;
			puska[i].rotacija = puska[i].objekt.transform.rotation;
		}
	}

	public virtual void Dbg(string str)
	{
		if(debug)
		{
			Debug.Log("<color=yellow>puskaPreloader: </color>" + str);
		}
	}
}
