// Stand-in for the Unity engine (not rebuilt): the built-in components and assets that the project
// uses, with Unity's names and signatures. Nothing is drawn or heard; each keeps what it is given.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	// Its world box (centre and size scaled, rotation ignored) is what triggers compare.
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal bool Overlaps(BoxCollider other) {
			Vector3 a0, a1, b0, b1;
			Bounds(out a0, out a1);
			other.Bounds(out b0, out b1);
			return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y;
		}

		void Bounds(out Vector3 min, out Vector3 max) {
			Vector3 scale = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(center, scale), half = Vector3.Scale(size, scale) * 0.5f;
			min = c - half;
			max = c + half;
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = new Material[0];
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class Material : Object { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		List<int[]> subMeshes = new List<int[]> { new int[0] };

		public int subMeshCount {
			get { return subMeshes.Count; }
			set { while (subMeshes.Count < value) subMeshes.Add(new int[0]); subMeshes.RemoveRange(value, subMeshes.Count - value); }
		}

		public int[] triangles {
			get { List<int> all = new List<int>(); foreach (int[] t in subMeshes) all.AddRange(t); return all.ToArray(); }
			set { subMeshes = new List<int[]> { value }; }
		}

		public void SetTriangles(int[] triangles, int submesh) { subMeshes[submesh] = triangles; }
		public int[] GetTriangles(int submesh) { return subMeshes[submesh]; }

		public void Clear() {
			vertices = new Vector3[0];
			uv = new Vector2[0];
			colors = new Color[0];
			subMeshes = new List<int[]> { new int[0] };
		}

		public void RecalculateBounds() { }
		public void RecalculateNormals() { }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying;
		public AudioClip lastOneShot;
		public float lastOneShotVolume;

		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }

		public void PlayOneShot(AudioClip clip, float volumeScale) {
			lastOneShot = clip;
			lastOneShotVolume = volume * volumeScale;
		}
	}

	// Orthographic only: orthographicSize is half the screen's height in world units.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main { get { GameObject o = GameObject.FindWithTag("MainCamera"); return o ? o.GetComponent<Camera>() : null; } }
		public static Camera mainCamera { get { return main; } }

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / HalfWidth + 1) / 2 * Screen.width, ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
		}
	}
}
