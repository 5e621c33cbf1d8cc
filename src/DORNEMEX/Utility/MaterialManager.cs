using System.Collections.Generic;
using UnityEngine;

namespace DORNEMEX.Utility
{
	/// <summary>
	/// Gives the renderers of an object (and its children) their own copies of their materials, so
	/// a texture or material can be swapped by the material's name without touching the shared
	/// ones. The copies are the manager's to destroy.
	/// </summary>
	public class MaterialManager<T> where T : Renderer
	{
		readonly T[] m_renderers;
		readonly List<Material> m_owned = new List<Material>();

		public MaterialManager(GameObject go)
		{
			m_renderers = go.GetComponentsInChildren<T>(true);
			foreach (T r in m_renderers)
			{
				Material[] mats = r.sharedMaterials;
				for (int i = 0; i < mats.Length; ++i)
				{
					mats[i] = own(new Material(mats[i]));
				}
				r.sharedMaterials = mats;
			}
		}

		/// <summary>
		/// Sets the texture of every material so named: the main texture, or the named property.
		/// </summary>
		public void SwapTexture(string mat_name, Texture t, string property_name)
		{
			foreach (Material m in find(mat_name))
			{
				m.SetTexture(property_name ?? "_MainTex", t);
			}
		}

		/// <summary>
		/// Puts a copy of m where each material so named was; the copy keeps the name, so it can be
		/// swapped again.
		/// </summary>
		public void SwapMaterial(string mat_name, Material m)
		{
			foreach (T r in m_renderers)
			{
				Material[] mats = r.sharedMaterials;
				for (int i = 0; i < mats.Length; ++i)
				{
					if (mats[i].name == mat_name)
					{
						Material copy = own(new Material(m));
						copy.name = mat_name;
						m_owned.Remove(mats[i]);
						Object.Destroy(mats[i]);
						mats[i] = copy;
					}
				}
				r.sharedMaterials = mats;
			}
		}

		public void DestroyMaterials()
		{
			foreach (Material m in m_owned)
			{
				Object.Destroy(m);
			}
			m_owned.Clear();
		}

		List<Material> find(string mat_name)
		{
			var found = new List<Material>();
			foreach (T r in m_renderers)
			{
				found.AddRange(System.Array.FindAll(r.sharedMaterials, m => m.name == mat_name));
			}
			return found;
		}

		Material own(Material m)
		{
			m_owned.Add(m);
			return m;
		}
	}
}
