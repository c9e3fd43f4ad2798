// Stands in for Unity's engine (UnityEngine): renderers, materials, textures, sprites, text meshes,
// lights, cameras and particle systems, as plain state. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		internal Renderer owner;

		public Material(Shader shader) { }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTextureScale = source.mainTextureScale;
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public Texture mainTexture { get { return textures.TryGetValue("_MainTex", out Texture t) ? t : null; } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		byte[] data;

		public Texture2D(int width, int height) { }   // no caller reads a texture's size

		// The image is kept as the bytes it was loaded from.
		public bool LoadImage(byte[] bytes)
		{
			if (bytes == null) return false;
			data = (byte[])bytes.Clone();
			return true;
		}

		public byte[] EncodeToPNG() { return data == null ? new byte[0] : (byte[])data.Clone(); }
	}

	public class Sprite : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		public int sortingOrder;

		// As in Unity, reading material gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (sharedMaterial == null || sharedMaterial.owner != this)
				{
					sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null);
					sharedMaterial.owner = this;
				}
				return sharedMaterial;
			}
		}

		public Material[] materials { get { return new[] { material }; } }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Camera : Behaviour
	{
		const float FieldOfView = 60f;   // Unity's default; no caller changes it

		// The first enabled camera on an active object tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.LiveObjects())
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.tag == "MainCamera" && go.activeInHierarchy) return c;
				}
				return null;
			}
		}

		// The ray from the camera through a screen point, by the camera's field of view.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float t = (float)System.Math.Tan(FieldOfView * 0.5f * System.Math.PI / 180);
			float x = (position.x / Screen.width * 2f - 1f) * t * Screen.width / Screen.height;
			float y = (position.y / Screen.height * 2f - 1f) * t;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
		}
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		public float startLifetime = 5f;

		public void Play() { }
		public void Clear() { }
	}
}
