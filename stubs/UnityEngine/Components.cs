// Stand-in for Unity's built-in components (not Unity's code). Nothing is drawn, played or
// simulated: cameras, lights, sources, bodies and colliders keep the values set on them;
// materials keep their colours, vectors and texture offsets by property name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public sealed class Camera : Behaviour
	{
		public int eventMask = -1;
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public float orthographicSize = 5;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor;

		/// <summary>
		/// The ray always starts at the mapped point and runs along the camera's forward axis, for
		/// any projection; in Unity a perspective camera's ray starts at the camera and passes
		/// through the screen point.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), transform.forward); }
		// Maps the screen onto a plane in front of the camera, orthographic size 5; nothing is rendered.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// fieldOfView and nearClipPlane play no part here; in Unity a perspective camera
			// projects the point through its field of view.
			float h = orthographicSize, w = h * Screen.width / Math.Max(1, Screen.height);
			var local = new Vector3((p.x / Math.Max(1, Screen.width) * 2 - 1) * w, (p.y / Math.Max(1, Screen.height) * 2 - 1) * h, p.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class Texture : Object
	{
		/// <summary>
		/// Every texture reports 512 by 512 unless these are set; Unity reports the size of the
		/// loaded image.
		/// </summary>
		public int width = 512, height = 512;
	}

	public sealed class Shader : Object
	{
		/// <summary>
		/// Does nothing here; Unity prewarms the loaded shaders.
		/// </summary>
		public static void WarmupAllShaders() { }
	}

	public class Material : Object
	{
		internal readonly Dictionary<string, Vector4> values = new Dictionary<string, Vector4>();
		internal readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Shader shader = new Shader { name = "Diffuse" };
		// A blank placeholder texture: the art is not part of this build.
		public Texture mainTexture = new Texture { name = "blank" };

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			mainTexture = source.mainTexture;
			foreach (var kv in source.values) values[kv.Key] = kv.Value;
			foreach (var kv in source.offsets) offsets[kv.Key] = kv.Value;
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string property, Color c) { values[property] = c; }
		public Color GetColor(string property) { Vector4 v; return values.TryGetValue(property, out v) ? (Color)v : new Color(1, 1, 1, 1); }
		public void SetVector(string property, Vector4 v) { values[property] = v; }
		public Vector4 GetVector(string property) { Vector4 v; return values.TryGetValue(property, out v) ? v : new Vector4(); }
		public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
		public Vector2 GetTextureOffset(string property) { Vector2 v; return offsets.TryGetValue(property, out v) ? v : Vector2.zero; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		[NonSerialized] Material instance;
		// The renderer's own copy, made from the shared material on first use.
		public Material material
		{
			get { if (instance == null) { instance = new Material(sharedMaterial); sharedMaterial = instance; } return instance; }
			set { instance = value; sharedMaterial = value; }
		}
	}

	public sealed class Light : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
		public float range = 10, intensity = 1;
	}

	public sealed class AudioClip : Object { }

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, playOnAwake = true;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Nothing is heard, and isPlaying stays true until Stop; in Unity it turns false on its
		/// own when a clip that does not loop reaches its end.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
		FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public sealed class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
		public bool useGravity = true, isKinematic, detectCollisions = true, freezeRotation;
		/// <summary>
		/// Empty here: no body moves, while Unity pushes a non-kinematic body inside the radius.
		/// </summary>
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier) { }
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
	}

	public sealed class CharacterController : Collider { }

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { Play(true); }
		/// <summary>
		/// withChildren is ignored and Clear does nothing here; Unity also plays child systems when
		/// it is true, and its Clear removes live particles.
		/// </summary>
		public void Play(bool withChildren) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
	}

	public static class RenderSettings
	{
		public static Color ambientLight, fogColor;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(Engine.layers, layerName); }
	}

	// Physics is not simulated: raycasts find nothing, and collisions come from the host (Host.Hit).
	public static class Physics
	{
		internal static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		public static bool Raycast(Ray ray, out RaycastHit hit) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask) { hit = new RaycastHit(); return false; }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			var key = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
			if (ignore) ignored.Add(key); else ignored.Remove(key);
		}
		public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignored.Contains((Math.Min(layer1, layer2), Math.Max(layer1, layer2))); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
