// Replacement for the iTween tweening plug-in (not its code): Hash, MoveTo and RotateTo, moving the target's
// transform to the given position, along the given path, or to the given rotation over the given time.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3[] path;
	Quaternion fromRotation, toRotation;
	bool rotating;
	float duration = 1f, elapsed;
	string ease = "easeOutExpo";

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		List<Vector3> points = new List<Vector3> { target.transform.position };
		if (args.Contains("path"))
		{
			points.Clear();
			foreach (object p in (IEnumerable)args["path"]) points.Add(p is Transform t ? t.position : (Vector3)p);
		}
		else if (args.Contains("position")) points.Add(args["position"] is Transform t ? t.position : (Vector3)args["position"]);
		iTween tween = Add(target, args);
		tween.path = points.ToArray();
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		iTween tween = Add(target, args);
		object r = args["rotation"];
		tween.fromRotation = target.transform.rotation;
		tween.toRotation = r is Transform t ? t.rotation : Quaternion.Euler((Vector3)r);
		tween.rotating = true;
	}

	static iTween Add(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		if (args.Contains("time")) tween.duration = System.Convert.ToSingle(args["time"]);
		if (args.Contains("ease")) tween.ease = args["ease"].ToString();
		return tween;
	}

	float Eased(float t)
	{
		switch (ease)
		{
			case "linear": return t;
			case "easeInOutCubic": return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
			default: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
		float e = Eased(t);
		if (path != null && path.Length > 0)
		{
			// along the path's segments, each as long as its share of the whole
			float total = 0f;
			for (int i = 1; i < path.Length; i++) total += Vector3.Distance(path[i - 1], path[i]);
			float along = e * total;
			Vector3 p = path[path.Length - 1];
			for (int i = 1; i < path.Length; i++)
			{
				float seg = Vector3.Distance(path[i - 1], path[i]);
				if (along <= seg && seg > 0f) { p = path[i - 1] + (path[i] - path[i - 1]) * (along / seg); break; }
				along -= seg;
			}
			transform.position = p;
		}
		if (rotating) transform.rotation = Quaternion.Lerp(fromRotation, toRotation, e);
		if (t >= 1f) Destroy(this);
	}
}
