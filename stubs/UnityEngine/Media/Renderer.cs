// Stand-in for Unity's UnityEngine.Renderer, SpriteRenderer, Material, Shader, Sprite, TextMesh and Gizmos (not Unity's code): rendering as plain state; nothing is drawn.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;

		/// <summary>This renderer's own material: the shared one is copied on first read, as Unity does.</summary>
		public Material material
		{
			get
			{
				if (sharedMaterial == null || sharedMaterial.m_Owner != this)
					sharedMaterial = new Material(sharedMaterial) { m_Owner = this };
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}

		/// <summary>World box around a unit cube through the transform (scale, then rotation, then position).</summary>
		public Bounds bounds
		{
			get
			{
				Quaternion r = transform.rotation;
				Vector3 half = transform.lossyScale * 0.5f;
				Vector3 ex = r * new Vector3(half.x, 0f, 0f), ey = r * new Vector3(0f, half.y, 0f), ez = r * new Vector3(0f, 0f, half.z);
				Vector3 extents = new Vector3(
					Math.Abs(ex.x) + Math.Abs(ey.x) + Math.Abs(ez.x),
					Math.Abs(ex.y) + Math.Abs(ey.y) + Math.Abs(ez.y),
					Math.Abs(ex.z) + Math.Abs(ey.z) + Math.Abs(ez.z));
				return new Bounds(transform.position, extents * 2f);
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Material : Object
	{
		internal Renderer m_Owner;

		public Color color = Color.white;

		public Material(Material source)
		{
			if (source != null)
			{
				name = source.name;
				color = source.color;
			}
		}
	}

	public class Shader : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class TextMesh : Component
	{
		public string text;
		public Color color = Color.white;
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
