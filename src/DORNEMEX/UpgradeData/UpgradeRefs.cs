/*
 * Editor-created asset, made from the DORNEMEX/Upgrade Info Refs menu entry, that holds two
 * sprites, one for unavailable and one for available upgrades, and exposes them through read-only
 * properties.
 */
using UnityEngine;

namespace DORNEMEX.UpgradeData
{
    [CreateAssetMenu(fileName = "New Upgrade Refs.asset",
                     menuName = "DORNEMEX/Upgrade Info Refs")]
    public class UpgradeRefs : ScriptableObject
    {
        /// <summary>
        /// Both sprites are assigned in the inspector; a sprite left unassigned comes back as null
        /// from its property.
        /// </summary>
        [SerializeField]
        private Sprite _unavailableImage;
        [SerializeField]
        private Sprite _availableImage;

        #region Properties

        public Sprite unavailableImage
        {
            get
            {
                return _unavailableImage;
            }
        }

        public Sprite availableImage
        {
            get
            {
                return _availableImage;
            }
        }
        #endregion
    }
}
