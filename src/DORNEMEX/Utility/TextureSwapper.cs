/*
 * Swaps textures or materials by name on this GameObject's renderers through a MaterialManager
 * created on first use. When the component is destroyed, the manager's materials are destroyed
 * only if a manager was ever created.
 */
using UnityEngine;
using DORNEMEX;
using DORNEMEX.Types;

namespace DORNEMEX.Utility {
	public class TextureSwapper : MonoBehaviour {
		private MaterialManager<Renderer> m_matman;
		public void SetTexture( string mat_name, Texture t ) {
			if ( m_matman == null ) {
				m_matman = new MaterialManager<Renderer>( this.gameObject );
			}
			m_matman.SwapTexture( mat_name, t, null );		
		}
		
		public void SetMaterial( string mat_name, Material m ) {
			if ( m_matman == null ) {
				m_matman = new MaterialManager<Renderer>( this.gameObject );
			}
			m_matman.SwapMaterial( mat_name, m );	
		}
		
		private void OnDestroy() {
			if ( m_matman != null ) {
				m_matman.DestroyMaterials();
			}
		}
	}
}
