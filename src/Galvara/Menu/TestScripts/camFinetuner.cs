/*
 * Draws an immediate-mode GUI overlay for tuning a camera by hand: the local Y and X position of
 * cam_ob, the field of view of cam, and the uniform scale of meta. The EXPOSE button flips
 * cam_paused and stops or restarts gun_movement. Only while paused does OnGUI draw the slider
 * panel from CamTransforms. That panel can also save the values to one pipe-delimited PlayerPrefs
 * string, load them back, or restore hard-coded defaults. The sliders write straight into the
 * transforms on every GUI pass, so the scene follows each drag at once.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[ExecuteInEditMode]
public class camFinetuner : MonoBehaviour
{
	public GameObject cam_ob;

	public Camera cam;

	/// <summary>
	/// Set only by SwitchCamPAUSE; while true, OnGUI draws the tuning panel each GUI pass.
	/// </summary>
	public bool cam_paused = false;

	/// <summary>
	/// Local Y that both the Y row's R button and SetToOriginalValues restore.
	/// </summary>
	private float camYrevalue = 0.1504795f;

	public gunMovement gun_movement;

	public GameObject GUIaddon;

	public GameObject target_look;

	public GameObject meta;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Draws a red line from this object to target_look every frame, for visual checking;
		// target_look must be assigned.
		Debug.DrawLine(transform.position, target_look.transform.position, Color.red);
	}

	public virtual void OnGUI()
	{
		if(GUI.Button(new Rect(20.0f, 20.0f, 150.0f, 30.0f), "EXPOSE"))
		{
			SwitchCamPAUSE();
		}
		if(cam_paused)
		{
			CamTransforms();
		}
	}

	public virtual void CamTransforms()
	{
		GUI.Box(new Rect(20.0f, 60.0f, 435.0f, 240.0f), string.Empty);
		GUI.Box(new Rect(20.0f, 75.0f, 25.0f, 25.0f), "Y");
		GUI.color = Color.red;
		GUI.Box(new Rect(45.0f, 75.0f, 310.0f, 25.0f), string.Empty);
		// The slider starts from the current local y, so the transform itself holds the value
		// between GUI passes and no separate field is needed.
		float y = GUI.HorizontalSlider(new Rect(50.0f, 80.0f, 300.0f, 25.0f), cam_ob.transform.localPosition.y, -0.5f, 0.5f);
		// Vector3 is a struct, so the position is copied, changed and assigned back; setting
		// localPosition.y directly does not compile.
		Vector3 camPositionY = cam_ob.transform.localPosition;
		camPositionY.y = y;
		cam_ob.transform.localPosition = camPositionY;
		GUI.Box(new Rect(355.0f, 75.0f, 100.0f, 25.0f), string.Empty + (cam_ob.transform.localPosition.y));
		GUI.color = Color.white;
		if(GUI.Button(new Rect(455.0f, 75.0f, 30.0f, 30.0f), "R"))
		{
			Vector3 resetPositionY = cam_ob.transform.localPosition;
			resetPositionY.y = camYrevalue;
			cam_ob.transform.localPosition = resetPositionY;
		}
		GUI.Box(new Rect(20.0f, 135.0f, 25.0f, 25.0f), "M");
		float x = GUI.HorizontalSlider(new Rect(50.0f, 140.0f, 300.0f, 25.0f), meta.transform.localScale.x, 0.01f, 2.0f);
		Vector3 metaScale = meta.transform.localScale;
		metaScale.x = x;
		meta.transform.localScale = metaScale;
		// Copies x into y and z so the object always scales uniformly; a slider value of 0.5 gives
		// a scale of (0.5, 0.5, 0.5).
		meta.transform.localScale = new Vector3(meta.transform.localScale.x, meta.transform.localScale.x, meta.transform.localScale.x);
		if(GUI.Button(new Rect(455.0f, 135.0f, 30.0f, 30.0f), "R"))
		{
			meta.transform.localScale = new Vector3(1.126870f, 1.126870f, 1.126870f);
		}
		GUI.Box(new Rect(45.0f, 195.0f, 310.0f, 25.0f), string.Empty);
		GUI.Box(new Rect(20.0f, 195.0f, 25.0f, 25.0f), "Z");
		// This row is labelled Z but reads and writes the local x position, within -1 to 1.
		float x1 = GUI.HorizontalSlider(new Rect(50.0f, 200.0f, 300.0f, 25.0f), cam_ob.transform.localPosition.x, -1.0f, 1.0f);
		Vector3 camPositionX = cam_ob.transform.localPosition;
		camPositionX.x = x1;
		cam_ob.transform.localPosition = camPositionX;
		GUI.Box(new Rect(355.0f, 195.0f, 100.0f, 25.0f), string.Empty + (cam_ob.transform.localPosition.x));
		if(GUI.Button(new Rect(455.0f, 195.0f, 30.0f, 30.0f), "R"))
		{
			Vector3 resetPositionX = cam_ob.transform.localPosition;
			resetPositionX.x = 0f;
			cam_ob.transform.localPosition = resetPositionX;
		}
		GUI.Box(new Rect(45.0f, 255.0f, 310.0f, 25.0f), string.Empty);
		GUI.Box(new Rect(20.0f, 255.0f, 25.0f, 25.0f), "F");
		cam.fieldOfView = GUI.HorizontalSlider(new Rect(50.0f, 260.0f, 300.0f, 25.0f), cam.fieldOfView, 1.0f, 179.0f);
		GUI.Box(new Rect(355.0f, 255.0f, 100.0f, 25.0f), string.Empty + (cam.fieldOfView));
		if(GUI.Button(new Rect(455.0f, 255.0f, 30.0f, 30.0f), "R"))
		{
			cam.fieldOfView = 36.0f;
		}
		if(GUI.Button(new Rect(300.0f, 20.0f, 150.0f, 30.0f), "SAVE STATS"))
		{
			SaveCamStats();
		}
		if(GUI.Button(new Rect(180.0f, 20.0f, 110.0f, 30.0f), "GUI"))
		{
			SwitchGUIvisibility();
		}
		// Drawn inside the paused panel, so the SAVED and ORIGINAL buttons show only while paused.
		AdditionalOptions();
	}

	public virtual void AdditionalOptions()
	{
		if(GUI.Button(new Rect(20.0f, 320.0f, 110.0f, 30.0f), "SAVED"))
		{
			ReadCamStats();
		}
		if(GUI.Button(new Rect(140.0f, 320.0f, 110.0f, 30.0f), "ORIGINAL"))
		{
			SetToOriginalValues();
		}
	}

	/// <summary>
	/// Unpausing calls gun_movement.GOandStartMovements, while pausing only clears CANMOVE, so
	/// gun_movement must be assigned before EXPOSE is pressed.
	/// </summary>
	public virtual void SwitchCamPAUSE()
	{
		if(cam_paused)
		{
			cam_paused = false;
			gun_movement.GOandStartMovements();
		}
		else
		{
			cam_paused = true;
			gun_movement.CANMOVE = false;
		}
	}

	public virtual void SwitchGUIvisibility()
	{
		// Reads the current active state and sets the opposite, so each press toggles.
		var isActive = GUIaddon.active;
		isActive = !isActive;
		GUIaddon.SetActive(isActive);
	}

	public virtual void SaveCamStats()
	{
		// The field order y|x|fov|active|scale is what ReadCamStats expects by index, for example
		// "0.2|-0.1|40|True|1".
		string str = cam_ob.transform.localPosition.y + "|" + cam_ob.transform.localPosition.x + "|" + cam.fieldOfView + "|" + GUIaddon.active + "|" + meta.transform.localScale.x;
		Debug.Log("saving cam stats: " + str);
		PlayerPrefs.SetString("camstats", str);
	}

	public virtual void ReadCamStats()
	{
		// If nothing has been saved yet, only a log line is written and no value changes.
		if(PlayerPrefs.HasKey("camstats"))
		{
			string tekst = PlayerPrefs.GetString("camstats");
			// The parts are read by position, in the same order SaveCamStats writes them.
			string[] parts = tekst.Split(new char[] { '|' });
			float new_camposY = UnityBuiltins.parseFloat(parts[0]);
			Vector3 loadedPositionY = cam_ob.transform.localPosition;
			loadedPositionY.y = new_camposY;
			cam_ob.transform.localPosition = loadedPositionY;
			float new_camposX = UnityBuiltins.parseFloat(parts[1]);
			Vector3 loadedPositionX = cam_ob.transform.localPosition;
			loadedPositionX.x = new_camposX;
			cam_ob.transform.localPosition = loadedPositionX;
			cam.fieldOfView = UnityBuiltins.parseFloat(parts[2]);
			// bool.Parse accepts the "True" or "False" text that bool.ToString wrote on save.
			GUIaddon.active = bool.Parse(parts[3]);
			float met = UnityBuiltins.parseFloat(parts[4]);
			meta.transform.localScale = new Vector3(met, met, met);
			Debug.Log("camstats found and loaded ... ");
		}
		else
		{
			Debug.Log("no saved camstats found yet ... ");
		}
	}

	/// <summary>
	/// Uses the same constants as the R buttons, and also makes GUIaddon visible again.
	/// </summary>
	public virtual void SetToOriginalValues()
	{
		Vector3 originalPositionY = cam_ob.transform.localPosition;
		originalPositionY.y = camYrevalue;
		cam_ob.transform.localPosition = originalPositionY;
		Vector3 originalPositionX = cam_ob.transform.localPosition;
		originalPositionX.x = 0f;
		cam_ob.transform.localPosition = originalPositionX;
		cam.fieldOfView = 36.0f;
		GUIaddon.active = true;
		meta.transform.localScale = new Vector3(1.126870f, 1.126870f, 1.126870f);
	}
}
