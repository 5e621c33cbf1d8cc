/*
 * Holds one upgrade's set of car tuning values as plain floats that Unity serializes inline inside
 * the owning object. UpgradeInfo keeps one in _upgradeDeltas and hands it out as
 * ICarUpgradeDeltas. Every value sits in a private SerializeField field behind a public property
 * whose getter and setter pass the value through unchanged, so nothing here clamps, validates or
 * derives one value from another. UpgradeInfoCSVImportData carries one upg_ float for each
 * property, in the same order.
 */
using System;
using UnityEngine;

namespace DORNEMEX.UpgradeData
{
    /// <summary>
    /// Serializable lets Unity store an instance as part of the object that holds it rather than as
    /// its own asset. No field has an initializer, so a new instance starts with every value at 0.
    /// </summary>
    [Serializable]
    public class CarUpgradeDeltas : ICarUpgradeDeltas
    {
        #region Manipulators

        /// <summary>
        /// SerializeField makes Unity save and show this private field in the inspector, while code
        /// reads and writes it only through power_factor; the same pattern repeats for every value
        /// below.
        /// </summary>
        [SerializeField]
        private float m_power_factor;
        public float power_factor
        {
            get
            {
                return m_power_factor;
            }
            // The setter stores any float as given, including 0 and negatives; no range is
            // enforced anywhere in this class.
            set
            {
                m_power_factor = value;
            }
        }

        [SerializeField]
        private float m_redline_factor;
        public float redline_factor
        {
            get
            {
                return m_redline_factor;
            }
            set
            {
                m_redline_factor = value;
            }
        }

        /// <summary>
        /// The two peak-rpm values are separate fields; setting one leaves the other and
        /// redline_factor unchanged.
        /// </summary>
        [SerializeField]
        private float m_torque_peak_rpm_factor;
        public float torque_peak_rpm_factor
        {
            get
            {
                return m_torque_peak_rpm_factor;
            }
            set
            {
                m_torque_peak_rpm_factor = value;
            }
        }

        [SerializeField]
        private float m_power_peak_rpm_factor;
        public float power_peak_rpm_factor
        {
            get
            {
                return m_power_peak_rpm_factor;
            }
            set
            {
                m_power_peak_rpm_factor = value;
            }
        }

        [SerializeField]
        private float m_mass_factor;
        public float mass_factor
        {
            get
            {
                return m_mass_factor;
            }
            set
            {
                m_mass_factor = value;
            }
        }

        [SerializeField]
        private float m_drag_factor;
        public float drag_factor
        {
            get
            {
                return m_drag_factor;
            }
            set
            {
                m_drag_factor = value;
            }
        }

        /// <summary>
        /// Front and rear grip are independent fields; changing one never touches the other, nor
        /// the dirt_ grip values further down.
        /// </summary>
        [SerializeField]
        private float m_front_grip;
        public float front_grip
        {
            get
            {
                return m_front_grip;
            }
            set
            {
                m_front_grip = value;
            }
        }

        [SerializeField]
        private float m_rear_grip;
        public float rear_grip
        {
            get
            {
                return m_rear_grip;
            }
            set
            {
                m_rear_grip = value;
            }
        }

        /// <summary>
        /// Downforce, like grip and compliance, is kept as separate front and rear values with no
        /// link between them.
        /// </summary>
        [SerializeField]
        private float m_front_downforce;
        public float front_downforce
        {
            get
            {
                return m_front_downforce;
            }
            set
            {
                m_front_downforce = value;
            }
        }

        [SerializeField]
        private float m_rear_downforce;
        public float rear_downforce
        {
            get
            {
                return m_rear_downforce;
            }
            set
            {
                m_rear_downforce = value;
            }
        }

        [SerializeField]
        private float m_front_compliance;
        public float front_compliance
        {
            get
            {
                return m_front_compliance;
            }
            set
            {
                m_front_compliance = value;
            }
        }

        [SerializeField]
        private float m_rear_compliance;
        public float rear_compliance
        {
            get
            {
                return m_rear_compliance;
            }
            set
            {
                m_rear_compliance = value;
            }
        }

        [SerializeField]
        private float m_brake_force;
        public float brake_force
        {
            get
            {
                return m_brake_force;
            }
            set
            {
                m_brake_force = value;
            }
        }

        /// <summary>
        /// damage_factor and breakdown_factor are separate values with the same unchecked get and
        /// set.
        /// </summary>
        [SerializeField]
        private float m_damage_factor;
        public float damage_factor
        {
            get
            {
                return m_damage_factor;
            }
            set
            {
                m_damage_factor = value;
            }
        }

        [SerializeField]
        private float m_breakdown_factor;
        public float breakdown_factor
        {
            get
            {
                return m_breakdown_factor;
            }
            set
            {
                m_breakdown_factor = value;
            }
        }

        /// <summary>
        /// pitcrew_speed and pitcrew_mistake_factor follow the same plain get and set as the rest.
        /// </summary>
        [SerializeField]
        private float m_pitcrew_speed;
        public float pitcrew_speed
        {
            get
            {
                return m_pitcrew_speed;
            }
            set
            {
                m_pitcrew_speed = value;
            }
        }

        [SerializeField]
        private float m_pitcrew_mistake_factor;
        public float pitcrew_mistake_factor
        {
            get
            {
                return m_pitcrew_mistake_factor;
            }
            set
            {
                m_pitcrew_mistake_factor = value;
            }
        }

        /// <summary>
        /// The ss_ values are stored apart from drag_factor and power_factor; nothing in this class
        /// keeps them in step.
        /// </summary>
        [SerializeField]
        private float m_ss_drag_factor;
        public float ss_drag_factor
        {
            get
            {
                return m_ss_drag_factor;
            }
            set
            {
                m_ss_drag_factor = value;
            }
        }

        [SerializeField]
        private float m_ss_power_factor;
        public float ss_power_factor
        {
            get
            {
                return m_ss_power_factor;
            }
            set
            {
                m_ss_power_factor = value;
            }
        }

        /// <summary>
        /// The dirt_ values are likewise separate from power_factor, front_grip and rear_grip.
        /// </summary>
        [SerializeField]
        private float m_dirt_power_factor;
        public float dirt_power_factor
        {
            get
            {
                return m_dirt_power_factor;
            }
            set
            {
                m_dirt_power_factor = value;
            }
        }

        [SerializeField]
        private float m_dirt_front_grip;
        public float dirt_front_grip
        {
            get
            {
                return m_dirt_front_grip;
            }
            set
            {
                m_dirt_front_grip = value;
            }
        }

        [SerializeField]
        private float m_dirt_rear_grip;
        public float dirt_rear_grip
        {
            get
            {
                return m_dirt_rear_grip;
            }
            set
            {
                m_dirt_rear_grip = value;
            }
        }

        #endregion
    }
}
