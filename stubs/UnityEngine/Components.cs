// Stand-in for the Unity engine (not Unity's code): cameras and their rays, Physics.Raycast against box
// colliders, and the plain data holders (renderers, materials, textures, text meshes, audio, animator).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Cameras here map points and rays with plain field-of-view math, raycasts see only enabled
	/// BoxColliders, and renderers, materials, textures and audio only hold values, drawing and
	/// playing nothing.
	/// </summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float aspect { get { return Screen.width / (float)Screen.height; } }

		public static Camera main
		{
			get
			{
				return Engine.SceneObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }

		public Ray ScreenPointToRay(Vector3 pos)
		{
			float x = 2f * pos.x / Screen.width - 1f, y = 2f * pos.y / Screen.height - 1f;
			Vector3 local = new Vector3(x * TanHalf * aspect, y * TanHalf, 1f);
			Vector3 dir = (transform.rotation * local).normalized;
			return new Ray(transform.position + dir * nearClipPlane, dir);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (Math.Abs(l.z) < 1e-6f) return new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
			float sx = (l.x / (l.z * TanHalf * aspect) + 1f) / 2f * Screen.width;
			float sy = (l.y / (l.z * TanHalf) + 1f) / 2f * Screen.height;
			return new Vector3(sx, sy, l.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z); }
	}

	public class Collider : Component
	{
		[SerializeField] bool _enabled = true;
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		// the distance along the ray to this box (in its transform's space), or -1
		internal float Intersect(Ray ray)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float min = center[i] - size[i] / 2f, max = center[i] + size[i] / 2f;
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < min || o[i] > max) return -1f;
					continue;
				}
				float t1 = (min - o[i]) / d[i], t2 = (max - o[i]) / d[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			if (tmax < Math.Max(tmin, 0f)) return -1f;
			// A ray that starts inside the box hits it at distance 0 here; Unity's Raycast does
			// not detect a collider that contains the ray's origin.
			return Math.Max(tmin, 0f);
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
		/// <summary>
		/// Only BoxCollider components are tested, with no layer mask, where Unity's Raycast checks
		/// every collider shape.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (BoxCollider box in go.GetComponents<BoxCollider>())
				{
					if (!box.enabled) continue;
					float t = box.Intersect(ray);
					if (t >= 0 && t < best && t <= maxDistance)
					{
						best = t;
						hitInfo = new RaycastHit { collider = box, distance = t, point = ray.GetPoint(t) };
					}
				}
			}
			return !float.IsPositiveInfinity(best);
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Material() { }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; name = source.name; }
		internal override Object CloneObject() { return new Material(this); }
		/// <summary>
		/// Any property name other than "_Color" is ignored here, while Unity sets the named shader
		/// property.
		/// </summary>
		public void SetColor(string name, Color value) { if (name == "_Color") color = value; }
		public void SetTexture(string name, Texture value) { if (name == "_MainTex") mainTexture = value; }
	}

	// a Substance material: nothing reads its procedural inputs back, and there are no textures to rebuild
	public class ProceduralMaterial : Material
	{
		public void SetProceduralFloat(string inputName, float inputValue) { }
		public void RebuildTextures() { }
	}

	public class Texture : Object
	{
		protected int w = 4, h = 4;
		public virtual int width { get { return w; } set { w = value; } }
		public virtual int height { get { return h; } set { h = value; } }
	}

	// a pixel buffer; a texture with no art behind it is blank (white)
	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D() : this(4, 4) { }
		public Texture2D(int width, int height)
		{
			w = width; h = height;
			pixels = Enumerable.Repeat(Color.white, width * height).ToArray();
		}
		internal override Object CloneObject() { Texture2D t = (Texture2D)MemberwiseClone(); t.pixels = (Color[])pixels.Clone(); return t; }
		/// <summary>
		/// Coordinates outside the texture are clamped to its edge here; Unity follows the
		/// texture's wrap mode, which for a new Texture2D is Repeat.
		/// </summary>
		public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, h - 1) * w + Mathf.Clamp(x, 0, w - 1)]; }

		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			for (int y = h - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < w; x++)
				{
					Color c = pixels[y * w + x];
					raw.WriteByte((byte)(Mathf.Clamp01(c.r) * 255)); raw.WriteByte((byte)(Mathf.Clamp01(c.g) * 255));
					raw.WriteByte((byte)(Mathf.Clamp01(c.b) * 255)); raw.WriteByte((byte)(Mathf.Clamp01(c.a) * 255));
				}
			}
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Fastest, true)) raw.WriteTo(zs);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] ihdr = new byte[13];
			BE(ihdr, 0, w); BE(ihdr, 4, h); ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BE(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] len = new byte[4]; BE(len, 0, data.Length); s.Write(len);
			byte[] td = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			s.Write(td);
			uint crc = 0xffffffff;
			foreach (byte b in td) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1; }
			byte[] c = new byte[4]; BE(c, 0, (int)~crc); s.Write(c);
		}
	}

	public class Sprite : Object { }

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)Serializer.New(typeof(T)); }
	}

	public class Renderer : Component
	{
		[SerializeField] bool _enabled = true;
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		public Material sharedMaterial;
		/// <summary>
		/// This getter hands back the shared material itself, creating a blank one if none is set,
		/// while Unity's material getter gives the renderer its own copy.
		/// </summary>
		public Material material { get { if (sharedMaterial == null) sharedMaterial = new Material(); return sharedMaterial; } set { sharedMaterial = value; } }
	}

	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { public float time = 5f; }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}


	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true once set, since nothing here plays or ends a sound; in Unity it
		/// turns false when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	// keeps its parameters and the last trigger; it has no clips, so it fires no animation events
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public readonly List<string> triggers = new List<string>();
		public string lastTrigger;
		public void SetTrigger(string name) { lastTrigger = name; triggers.Add(name); parameters[name] = true; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void Rebind() { parameters.Clear(); lastTrigger = null; }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}
