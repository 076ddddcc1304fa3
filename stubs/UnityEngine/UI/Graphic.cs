// Stand-in for Unity's UnityEngine.UI.Graphic, Text, Image, BaseMeshEffect and VertexHelper (not Unity's code): colour, text, sprite and fill as plain state; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		private Color m_Color = Color.white;
		private List<UIVertex> m_Vertices;

		public virtual Color color
		{
			get { return m_Color; }
			set { m_Color = value; SetVerticesDirty(); }
		}

		public RectTransform rectTransform => (RectTransform)transform;

		public virtual void SetVerticesDirty() { m_Vertices = null; }

		/// <summary>
		/// Not Unity's: the mesh the canvas would draw, built on read after a change from OnPopulateMesh
		/// and then every BaseMeshEffect on the object, as Unity's rebuild does.
		/// </summary>
		public List<UIVertex> vertices
		{
			get
			{
				if (m_Vertices == null)
				{
					VertexHelper vh = new VertexHelper();
					OnPopulateMesh(vh);
					foreach (BaseMeshEffect effect in GetComponents<BaseMeshEffect>())
						effect.ModifyMesh(vh);
					m_Vertices = vh.m_Verts;
				}
				return m_Vertices;
			}
		}

		protected virtual void OnPopulateMesh(VertexHelper vh) { }
	}

	public class Text : Graphic
	{
		private string m_Text = "";

		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; SetVerticesDirty(); }
		}

		/// <summary>One unit quad per character along x (top-left, top-right, bottom-right, bottom-left), in the text's colour.</summary>
		protected override void OnPopulateMesh(VertexHelper vh)
		{
			for (int i = 0; i < m_Text.Length; i++)
			{
				vh.AddVert(new UIVertex { position = new Vector3(i, 1f, 0f), color = color });
				vh.AddVert(new UIVertex { position = new Vector3(i + 1, 1f, 0f), color = color });
				vh.AddVert(new UIVertex { position = new Vector3(i + 1, 0f, 0f), color = color });
				vh.AddVert(new UIVertex { position = new Vector3(i, 0f, 0f), color = color });
			}
		}
	}

	public class Image : Graphic
	{
		private float m_FillAmount = 1f;

		public Sprite sprite;

		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
		public Graphic graphic => GetComponent<Graphic>();

		public abstract void ModifyMesh(VertexHelper vh);
	}

	public class VertexHelper
	{
		internal readonly List<UIVertex> m_Verts = new List<UIVertex>();

		public int currentVertCount => m_Verts.Count;

		public void AddVert(UIVertex v) { m_Verts.Add(v); }

		public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = m_Verts[i]; }

		public void SetUIVertex(UIVertex vertex, int i) { m_Verts[i] = vertex; }
	}
}

namespace UnityEngine
{
	/// <summary>A UI mesh vertex; the colour is kept as a float Color (Unity keeps a Color32).</summary>
	public struct UIVertex
	{
		public Vector3 position;
		public Color color;
	}
}
