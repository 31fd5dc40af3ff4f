// Stand-in for the Unity engine: renderers, materials, shaders, textures, sprites, TextMesh, RenderSettings,
// and the empty namespace UnityEngine.Rendering that src/ names in a using line. Plain holders; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
}

namespace UnityEngine
{
	public class Renderer : Component
	{
		[System.NonSerialized] private Material[] rendererMaterials;

		/// <summary>Nothing is drawn here, so every renderer counts as seen by a camera.</summary>
		public bool isVisible
		{
			get { return true; }
		}

		/// <summary>The first material. A renderer starts with one blank material, as the missing asset would have held one.</summary>
		public Material material
		{
			get { return Materials()[0]; }
		}

		/// <summary>A new array of this renderer's materials each time, as in the engine.</summary>
		public Material[] materials
		{
			get { return (Material[])Materials().Clone(); }
		}

		public int sortingOrder { get; set; }

		private Material[] Materials()
		{
			if (rendererMaterials == null || rendererMaterials.Length == 0)
			{
				rendererMaterials = new Material[] { new Material { mainTexture = new Texture2D() } };
			}
			return rendererMaterials;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
	}

	/// <summary>Shader properties kept by name: colours and floats.</summary>
	public class Material : Object
	{
		private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		internal Material()
		{
		}

		public Shader shader { get; set; }

		public Texture mainTexture { get; set; }

		public Vector2 mainTextureOffset { get; set; }

		public void SetColor(string name, Color value)
		{
			colors[name] = value;
		}

		/// <summary>A colour never set reads as (0,0,0,0).</summary>
		public Color GetColor(string name)
		{
			Color value;
			colors.TryGetValue(name, out value);
			return value;
		}

		public void SetFloat(string name, float value)
		{
			floats[name] = value;
		}
	}

	public class Shader : Object
	{
		internal Shader()
		{
		}
	}

	public class Texture : Object
	{
		internal Texture()
		{
		}

		public int width { get; }

		public int height { get; }
	}

	public class Texture2D : Texture
	{
		internal Texture2D()
		{
		}
	}

	public class Sprite : Object
	{
		internal Sprite()
		{
		}
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = string.Empty;
	}

	public static class RenderSettings
	{
		public static Color fogColor { get; set; } = Color.gray;

		public static float fogStartDistance { get; set; }
	}
}
