using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[ExecuteInEditMode]
public class camFinetuner : MonoBehaviour
{
	public UnityEngine.GameObject cam_ob;

	public UnityEngine.Camera cam;

	public bool cam_paused = false;

	private float camYrevalue = 0.1504795f;

	public gunMovement gun_movement;

	public UnityEngine.GameObject GUIaddon;

	public UnityEngine.GameObject target_look;

	public UnityEngine.GameObject meta;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		UnityEngine.Debug.DrawLine(transform.position, target_look.transform.position, UnityEngine.Color.red);
	}

	public virtual void OnGUI()
	{
		if(UnityEngine.GUI.Button(new UnityEngine.Rect(20.0f, 20.0f, 150.0f, 30.0f), "EXPOSE"))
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
		UnityEngine.GUI.Box(new UnityEngine.Rect(20.0f, 60.0f, 435.0f, 240.0f), string.Empty);
		UnityEngine.GUI.Box(new UnityEngine.Rect(20.0f, 75.0f, 25.0f, 25.0f), "Y");
		UnityEngine.GUI.color = UnityEngine.Color.red;
		UnityEngine.GUI.Box(new UnityEngine.Rect(45.0f, 75.0f, 310.0f, 25.0f), string.Empty);
		float y = UnityEngine.GUI.HorizontalSlider(new UnityEngine.Rect(50.0f, 80.0f, 300.0f, 25.0f), cam_ob.transform.localPosition.y, -0.5f, 0.5f);
		UnityEngine.Vector3 camPositionY = cam_ob.transform.localPosition;
		camPositionY.y = y;
		cam_ob.transform.localPosition = camPositionY;
		UnityEngine.GUI.Box(new UnityEngine.Rect(355.0f, 75.0f, 100.0f, 25.0f), string.Empty + (cam_ob.transform.localPosition.y));
		UnityEngine.GUI.color = UnityEngine.Color.white;
		if(UnityEngine.GUI.Button(new UnityEngine.Rect(455.0f, 75.0f, 30.0f, 30.0f), "R"))
		{
			float y1 = camYrevalue;
			UnityEngine.Vector3 resetPositionY = cam_ob.transform.localPosition;
			resetPositionY.y = y1;
			cam_ob.transform.localPosition = resetPositionY;
		}
		UnityEngine.GUI.Box(new UnityEngine.Rect(20.0f, 135.0f, 25.0f, 25.0f), "M");
		float x = UnityEngine.GUI.HorizontalSlider(new UnityEngine.Rect(50.0f, 140.0f, 300.0f, 25.0f), meta.transform.localScale.x, 0.01f, 2.0f);
		UnityEngine.Vector3 metaScale = meta.transform.localScale;
		metaScale.x = x;
		meta.transform.localScale = metaScale;
		meta.transform.localScale = new UnityEngine.Vector3(meta.transform.localScale.x, meta.transform.localScale.x, meta.transform.localScale.x);
		if(UnityEngine.GUI.Button(new UnityEngine.Rect(455.0f, 135.0f, 30.0f, 30.0f), "R"))
		{
			meta.transform.localScale = new UnityEngine.Vector3(1.126870f, 1.126870f, 1.126870f);
		}
		UnityEngine.GUI.Box(new UnityEngine.Rect(45.0f, 195.0f, 310.0f, 25.0f), string.Empty);
		UnityEngine.GUI.Box(new UnityEngine.Rect(20.0f, 195.0f, 25.0f, 25.0f), "Z");
		float x1 = UnityEngine.GUI.HorizontalSlider(new UnityEngine.Rect(50.0f, 200.0f, 300.0f, 25.0f), cam_ob.transform.localPosition.x, -1.0f, 1.0f);
		UnityEngine.Vector3 camPositionX = cam_ob.transform.localPosition;
		camPositionX.x = x1;
		cam_ob.transform.localPosition = camPositionX;
		UnityEngine.GUI.Box(new UnityEngine.Rect(355.0f, 195.0f, 100.0f, 25.0f), string.Empty + (cam_ob.transform.localPosition.x));
		if(UnityEngine.GUI.Button(new UnityEngine.Rect(455.0f, 195.0f, 30.0f, 30.0f), "R"))
		{
			float x2 = 0.0f;
			UnityEngine.Vector3 resetPositionX = cam_ob.transform.localPosition;
			resetPositionX.x = x2;
			cam_ob.transform.localPosition = resetPositionX;
		}
		UnityEngine.GUI.Box(new UnityEngine.Rect(45.0f, 255.0f, 310.0f, 25.0f), string.Empty);
		UnityEngine.GUI.Box(new UnityEngine.Rect(20.0f, 255.0f, 25.0f, 25.0f), "F");
		cam.fieldOfView = UnityEngine.GUI.HorizontalSlider(new UnityEngine.Rect(50.0f, 260.0f, 300.0f, 25.0f), cam.fieldOfView, 1.0f, 179.0f);
		UnityEngine.GUI.Box(new UnityEngine.Rect(355.0f, 255.0f, 100.0f, 25.0f), string.Empty + (cam.fieldOfView));
		if(UnityEngine.GUI.Button(new UnityEngine.Rect(455.0f, 255.0f, 30.0f, 30.0f), "R"))
		{
			cam.fieldOfView = 36.0f;
		}
		if(UnityEngine.GUI.Button(new UnityEngine.Rect(300.0f, 20.0f, 150.0f, 30.0f), "SAVE STATS"))
		{
			SaveCamStats();
		}
		if(UnityEngine.GUI.Button(new UnityEngine.Rect(180.0f, 20.0f, 110.0f, 30.0f), "GUI"))
		{
			SwitchGUIvisibility();
		}
		AdditionalOptions();
	}

	public virtual void AdditionalOptions()
	{
		if(UnityEngine.GUI.Button(new UnityEngine.Rect(20.0f, 320.0f, 110.0f, 30.0f), "SAVED"))
		{
			ReadCamStats();
		}
		if(UnityEngine.GUI.Button(new UnityEngine.Rect(140.0f, 320.0f, 110.0f, 30.0f), "ORIGINAL"))
		{
			SetToOriginalValues();
		}
	}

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
		var isActive = GUIaddon.active;
		isActive = !isActive;
		GUIaddon.SetActive(isActive);
	}

	public virtual void SaveCamStats()
	{
		string str = cam_ob.transform.localPosition.y + "|" + cam_ob.transform.localPosition.x + "|" + cam.fieldOfView + "|" + GUIaddon.active + "|" + meta.transform.localScale.x;
		UnityEngine.Debug.Log("saving cam stats: " + str);
		UnityEngine.PlayerPrefs.SetString("camstats", str);
	}

	public virtual void ReadCamStats()
	{
		if(UnityEngine.PlayerPrefs.HasKey("camstats"))
		{
			string tekst = UnityEngine.PlayerPrefs.GetString("camstats");
			string[] parts = tekst.Split(new char[] { '|' });
			float new_camposY = UnityBuiltins.parseFloat(parts[0]);
			UnityEngine.Vector3 loadedPositionY = cam_ob.transform.localPosition;
			loadedPositionY.y = new_camposY;
			cam_ob.transform.localPosition = loadedPositionY;
			float new_camposX = UnityBuiltins.parseFloat(parts[1]);
			UnityEngine.Vector3 loadedPositionX = cam_ob.transform.localPosition;
			loadedPositionX.x = new_camposX;
			cam_ob.transform.localPosition = loadedPositionX;
			cam.fieldOfView = UnityBuiltins.parseFloat(parts[2]);
			GUIaddon.active = bool.Parse(parts[3]);
			float met = UnityBuiltins.parseFloat(parts[4]);
			meta.transform.localScale = new UnityEngine.Vector3(met, met, met);
			UnityEngine.Debug.Log("camstats found and loaded ... ");
		}
		else
		{
			UnityEngine.Debug.Log("no saved camstats found yet ... ");
		}
	}

	public virtual void SetToOriginalValues()
	{
		float you = camYrevalue;
		UnityEngine.Vector3 originalPositionY = cam_ob.transform.localPosition;
		originalPositionY.y = you;
		cam_ob.transform.localPosition = originalPositionY;
		float x = 0.0f;
		UnityEngine.Vector3 originalPositionX = cam_ob.transform.localPosition;
		originalPositionX.x = x;
		cam_ob.transform.localPosition = originalPositionX;
		cam.fieldOfView = 36.0f;
		GUIaddon.active = true;
		meta.transform.localScale = new UnityEngine.Vector3(1.126870f, 1.126870f, 1.126870f);
	}
}
