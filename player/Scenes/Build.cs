// The host's scene builders (not the game's code): each creates the GameObjects that a Unity scene held, adds
// the game's components, sets the references and values the scene held, and applies the data files to the
// components that held them. No game logic lives here; missing art is a blank placeholder.
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		UnityHost.RegisterScene("0_BOOT", Boot);
		UnityHost.RegisterScene("0_INIT", Init);
		UnityHost.RegisterScene("1_MENU", Menu);
		UnityHost.RegisterScene("3_LOAD", Load);
		UnityHost.RegisterScene("2_SHOOT", Shoot);
		UnityHost.RegisterScene("PS3_MENU", MenuRail);
		UnityHost.RegisterScene("TOOLS", Tools);
		UnityHost.RegisterScene("WEB_GRAB", WebGrab);
	}

	static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		if (tag != null) go.tag = tag;
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	static TextMesh Text(string name, GameObject parent, string text = "")
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<MeshRenderer>();
		TextMesh tm = go.AddComponent<TextMesh>();
		tm.text = text;
		return tm;
	}

	// a clickable object: the collider that Unity's mouse events need
	static GameObject Button(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<BoxCollider>();
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material();
		return go;
	}

	static Camera MainCamera(GameObject parent = null)
	{
		Camera cam = Add<Camera>("Main Camera", parent);
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		return cam;
	}

	// a prefab that the scene referenced, with no art: a blank object outside the scene
	static GameObject Prefab(string name)
	{
		return Resources.Load<GameObject>("Prefabs/" + name);
	}

	static void Apply(object component, string resource)
	{
		JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>(resource).text, component);
	}
}
