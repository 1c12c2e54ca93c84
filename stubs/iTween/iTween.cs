// Replacement for the iTween tweening plug-in (not its code): Hash, MoveTo and RotateTo, moving the target's
// transform along the given path of transforms, or to the given rotation, over the given time.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3[] path;
	Quaternion fromRotation, toRotation;
	bool rotating;
	float duration = 1f, elapsed;
	string ease;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		List<Vector3> points = new List<Vector3>();
		foreach (Transform t in (IEnumerable)args["path"]) points.Add(t.position);
		iTween tween = Add(target, args);
		tween.path = points.ToArray();
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		iTween tween = Add(target, args);
		tween.fromRotation = target.transform.rotation;
		tween.toRotation = Quaternion.Euler((Vector3)args["rotation"]);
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
		// the callers' eases: "linear" and "easeInOutCubic"
		if (ease == "linear") return t;
		return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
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
