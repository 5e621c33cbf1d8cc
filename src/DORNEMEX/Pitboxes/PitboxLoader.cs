/*
 * Loads the war wagon prefabs and their paint and logo materials from one asset bundle, one of
 * each per car model, and builds per-car pitbox graphics from them. The Start coroutine fills the
 * three model-indexed arrays, sets m_is_loaded, and only then registers make_pit_goc with the
 * provider manager, so the creator is not handed out while assets are loading. For a car index,
 * the car's appearance picks the model and the model picks the prefab. Each detail level then gets
 * a mesh from the prefab and a material array in which the generic paint and logo slots are
 * replaced by per-car copies that carry that car's textures.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DORNEMEX.Globals;
using DORNEMEX.Input;
using DORNEMEX.Types;
using DORNEMEX.Utility.AssetBundles;

namespace DORNEMEX.Pitboxes
{
    public class PitboxLoader : MonoSingleton<PitboxLoader>, IMGIRaceMessageRelayRestrictor
    {
        /// <summary>
        /// Becomes true only at the end of Start and is reset in OnDestroy.
        /// </summary>
        bool m_is_loaded = false;

        const string BUNDLE_NAME = "pitscene.rab";
        /// <summary>
        /// Base names get a 1-based model suffix appended, so model index 0 loads WarWagon_01 and
        /// MAT_WarWagon_Generic_01, and index 1 loads the ..._02 assets.
        /// </summary>
        const string WAR_WAGON_NAME = "WarWagon_0";
        const string WAR_WAGON_MAT_NAME = "MAT_WarWagon_Generic_0";
        const string WAR_WAGON_LOGO_MAT_NAME = "MAT_WarWagon_Generic_Logo_0";

        /// <summary>
        /// These arrays are indexed by (int)MODEL, filled in Start, and read with the index that
        /// get_model returns.
        /// </summary>
        Material[] m_base_materials = new Material[(int)MODEL.MAX];
        Material[] m_logo_materials = new Material[(int)MODEL.MAX];
        GameObject[] m_prefabs = new GameObject[(int)MODEL.MAX];

        public IPitboxGraphicalObjectCreator make_pit_goc()
        {
            return new PitboxGraphicalObjectCreator();
        }

        /// <summary>
        /// The loader registers as a restrictor before its first yield, so message relaying is
        /// gated for the whole load. Each request is awaited before its asset is read, because the
        /// asset is only available once the request completes.
        /// </summary>
        IEnumerator Start()
        {
            LoadingIndicator.PushLoad("PitBoxLoader");

            DORNEMEXRaceMessageRelayer.TryAddRestrictor( this ); // for safety

            // The bundle has to be loaded before any of the asset requests below.
            yield return AssetBundleManager.LoadBundleAsync( BUNDLE_NAME );

            AssetBundleRequest ab_req = null;

            for ( int wagon_idx = 0 ; wagon_idx < (int)MODEL.MAX ; ++wagon_idx )
            {
                string postfix = ( wagon_idx + 1 ).ToString();
                ab_req = AssetBundleManager.GetAssetFromBundleAsync<GameObject>( BUNDLE_NAME, WAR_WAGON_NAME + postfix );
                yield return ab_req;
                m_prefabs[wagon_idx] = ab_req.asset as GameObject;
            }

            for ( int mat_idx = 0 ; mat_idx < (int)MODEL.MAX ; ++mat_idx )
            {
                string postfix = ( mat_idx + 1 ).ToString();

                ab_req = AssetBundleManager.GetAssetFromBundleAsync<Material>( BUNDLE_NAME, WAR_WAGON_MAT_NAME + postfix );
                yield return ab_req;
                m_base_materials[mat_idx] = ab_req.asset as Material;

                ab_req = AssetBundleManager.GetAssetFromBundleAsync<Material>( BUNDLE_NAME, WAR_WAGON_LOGO_MAT_NAME + postfix );
                yield return ab_req;
                m_logo_materials[mat_idx] = ab_req.asset as Material;
            }

            // The bundle is unloaded only after all three fetches per model are done, because
            // every request reads from it.
            AssetBundleManager.UnloadBundle( BUNDLE_NAME );

            m_is_loaded = true;

            // This is assigned last, so the creator is never offered while the arrays are still
            // being filled.
            DORNEMEXProviderManager.make_pit_goc = make_pit_goc;

			// Pops the same key that was pushed when Start began, so the loading indicator stays
			// up for the whole load.
			LoadingIndicator.PopLoad("PitBoxLoader");
        }

        /// <summary>
        /// Drops the asset references and clears the loaded flag, so the restrictor answers false
        /// again after destruction.
        /// </summary>
        protected override void OnDestroy()
        {
            m_base_materials = null;
            m_logo_materials = null;
            m_prefabs = null;
            m_is_loaded = false;
            base.OnDestroy();
        }

        /// <summary>
        /// Creates new material instances on every call, so repeated calls for the same car produce
        /// separate copies. Each DETAIL value gets its own entry in lod_chain, indexed by the
        /// detail's integer value.
        /// </summary>
        public PitboxGraphics GetPitboxGraphics( int car_idx )
        {
            PitboxGraphics cudo = new PitboxGraphics();
            GameObject prefab_for_player = get_prefab_for_driver( car_idx );

            cudo.lod_chain = new PitboxLOD[3];

            for ( int det = 0 ; det < (int)DETAIL.MAX ; ++det )
            {
                PitboxLOD lod = new PitboxLOD();
                lod.mesh = get_warwagon_mesh( prefab_for_player, (DETAIL)det );
                lod.mats = make_material_array( prefab_for_player, (DETAIL)det, car_idx );

                cudo.lod_chain[det] = lod;
            }

            return cudo;
        }

        /// <summary>
        /// Looks up the car's appearance again on every call. This texture becomes the main texture
        /// of the car's paint material copy.
        /// </summary>
        public Texture GetPrimaryTexture( int car_idx )
        {
            ICarAppearance appearance = get_car_appearance( car_idx );
            return appearance.warWagonPrimary;
        }

        Texture get_logo_texture( int car_idx )
        {
            ICarAppearance appearance = get_car_appearance( car_idx );
            return appearance.warWagonLogo;
        }

        // Guarantees that we do not return null materials.
        Material[] make_material_array( GameObject o, DETAIL detail, int car_idx )
        {
            MeshRenderer mr = null;

            // Get the correct mesh renderer for the details.
            MeshRenderer[] mrs = o.GetComponentsInChildren<MeshRenderer>();
            // The search covers the prefab and all its descendants. If several renderer names
            // contain the detail name, the last one found is used, because the loop does not stop
            // at a match.
            for ( int i = 0 ; i < mrs.Length ; ++i )
            {
                if ( mrs[i].name.Contains( detail.ToString() ) )
                {
                    mr = mrs[i];
                }
            }

            // get the length of the material array
            int mat_count = mr.sharedMaterials.Length;

            // The result has the same slot count and order as the renderer's shared materials, so
            // each slot keeps its position.
            Material[] materials = new Material[mat_count];

            // Get corresponding loaded materials for each material asset
            for ( int mat_id = 0 ; mat_id < mat_count ; ++mat_id )
            {
                string in_name = mr.sharedMaterials[mat_id].name;
                // Names are matched by substring against the unsuffixed base names, so a slot
                // named MAT_WarWagon_Generic_02 counts as paint whatever its suffix and gets the
                // car's own model material. A name like MAT_WarWagon_Generic_Logo_01 does not
                // contain the paint name, so it reaches the logo branch.
                if ( in_name.Contains( WAR_WAGON_MAT_NAME ) )
                {
                    materials[mat_id] = make_paintjob_material( car_idx );
                }
                else if ( in_name.Contains( WAR_WAGON_LOGO_MAT_NAME ) )
                {
                    materials[mat_id] = make_logo_material( car_idx );
                }
                else
                {
                    // Any other slot keeps the prefab's shared material itself, not a copy.
                    materials[mat_id] = mr.sharedMaterials[mat_id];
                }
            }

            return materials;
        }

        /// <summary>
        /// Only direct children are searched. It returns the first child whose name contains the
        /// detail name, or null when no child matches.
        /// </summary>
        Mesh get_warwagon_mesh( GameObject obj, DETAIL detail )
        {
            int n_child = obj.transform.childCount;

            for ( int i = 0 ; i < n_child ; ++i )
            {
                GameObject child = obj.transform.GetChild( i ).gameObject;
                if ( child.name.Contains( detail.ToString() ) )
                {
                    return child.GetComponent<MeshFilter>().sharedMesh;
                }
            }

            return null;
        }

        private Material make_logo_material( int car_idx )
        {
            Material new_mat = null;

            ICarAppearance appearance = get_car_appearance( car_idx );
            MODEL model = get_model( appearance.model );

            new_mat = m_logo_materials[(int)model];
            // Instantiate makes a separate material, so setting mainTexture below changes only
            // this car's copy and not the loaded asset.
            Material temp_mat = Instantiate( new_mat );

            Texture new_tex = get_logo_texture( car_idx );
            temp_mat.mainTexture = new_tex;

            return temp_mat;
        }

        GameObject get_prefab_for_driver( int car_idx )
        {
            ICarAppearance appearance = get_car_appearance( car_idx );
            MODEL model = get_model( appearance.model );

            return m_prefabs[(int)model];
        }

        private Material make_paintjob_material( int car_idx )
        {
            Material new_mat = null;

            ICarAppearance appearance = get_car_appearance( car_idx );
            MODEL model = get_model( appearance.model );

            new_mat = m_base_materials[(int)model];
            // Uses the same copy-then-texture pattern as the logo material, but with the model's
            // base material and the car's primary texture.
            Material temp_mat = Instantiate( new_mat );

            Texture new_tex = GetPrimaryTexture( car_idx );
            temp_mat.mainTexture = new_tex;

            return temp_mat;
        }

        /// <summary>
        /// Maps the car manager's model to this loader's MODEL index. Any other value yields
        /// MODEL.MAX.
        /// </summary>
        MODEL get_model( DORNEMEX.CarManager.CarModel model )
        {
            switch ( model )
            {
                case CarManager.CarModel.FORD:
                    return MODEL.FORD;
                case CarManager.CarModel.CHEVY:
                    return MODEL.CHEVY;
                case CarManager.CarModel.TOYOTA:
                    return MODEL.TOYOTA;
            }

            return MODEL.MAX;
        }

        struct DriverTextures
        {
            public Texture primary;
            public Texture logo;

            public DriverTextures( Texture _primary, Texture _logo )
            {
                primary = _primary;
                logo = _logo;
            }
        }

        /// <summary>
        /// The relayer is answered with the loaded flag: false from Start until loading finishes,
        /// and false again after OnDestroy.
        /// </summary>
        bool IMGIRaceMessageRelayRestrictor.MessagesAreAllowed()
        {
            return is_sane();
        }

        bool is_sane()
        {
            return m_is_loaded;
        }

        /// <summary>
        /// car_idx indexes the global car list. The car's passport holds the appearance id, which
        /// CarAppearanceManager resolves.
        /// </summary>
        static ICarAppearance get_car_appearance( int car_idx )
        {
            CarAppearanceId appearance_id = CarList.GetGlobal()[car_idx].passport.appearance_id;
            return CarAppearanceManager.GetCarAppearance( appearance_id );
        }
    }
}
