/*
 * Turns purchased upgrade levels into tuning values and pushes them into the diver controller,
 * shell magnet and light. Start zeroes every level, raises those whose PlayerPrefsX flags are set,
 * then calls Refresh, which copies each property's lookup into the other components. Each float
 * property indexes its DiveyUpgradeSettings array by its level, and DivingCurve picks one of six
 * curves. Because values are copied, Refresh has to run again after any level change before the
 * other components see it.
 */
using UnityEngine;
namespace QualaVik
{
    public class DiveyUpgrade : MonoBehaviour
    {
        public DiveyUpgradeSettings dus;
        public DiveyController dc;
        public ShellMagnet sm;
        public LightAndDark lad;
        
        [HideInInspector]
        public int Level_LRMovement = 0;
        [HideInInspector]
        public int Level_TerminalVelocityDown = 0;
        [HideInInspector]
        public int Level_AirBurnRate = 0;
        [HideInInspector]
        public int Level_ShellRadius = 0;
        [HideInInspector]
        public int Level_LightAndDark = 0;
        [HideInInspector]
        public int Level_DivingCurve = 0;

        /// <summary>
        /// True for a null or zero-length array, so the lookups below treat both as having no
        /// table.
        /// </summary>
        public static bool IsEmpty<T>(T[] array)
        {
            if (array == null)
            {
                return true;
            }
            if (array.Length == 0)
            {
                return true;
            }
            return false;
        }

        private void Start()
        {
            this.Level_LRMovement = 0;
            this.Level_TerminalVelocityDown = 0;
            this.Level_AirBurnRate = 0;
            this.Level_ShellRadius = 0;
            this.Level_LightAndDark = 0;
            this.Level_DivingCurve = 0;

            if(PlayerPrefsX.Bool["boughtDiveLight"])
            {
                Level_LightAndDark = 1;
            }

            // Diving boots raise two levels at once: the dive curve and the downward speed limit.
            if(PlayerPrefsX.Bool["boughtDivingBoots"])
            {
                Level_DivingCurve = 1;
                Level_TerminalVelocityDown = 1;
            }

            if(PlayerPrefsX.Bool["boughtShellMagnet"])
            {
                Level_ShellRadius = 1;
            }

            Refresh();
        }

        /// <summary>
        /// Copies the current lookups out. An empty table sends -1, and a negative curve level
        /// sends null, into the target components.
        /// </summary>
        public void Refresh()
        {
            this.dc.settings.LRMoveSpeed = LRMovement;
            this.dc.settings.terminalVelocityDown = TerminalVelocityDown;
            this.dc.settings.airBurnRate = AirBurnRate;
            this.dc.settings.diveAcceleration = DivingCurve;

            this.sm.magnetArea = ShellRadius;

            this.lad.LightRadius = this.LightAndDark;
        }

        /// <summary>
        /// The lookup rule shared by the float properties: no table or a negative level gives -1,
        /// and a level past the end is clamped to the last index. With a table of 3 and level 5,
        /// element 2 is returned.
        /// </summary>
        public float LRMovement
        {
            get
            {
                if (DiveyUpgrade.IsEmpty<float>(this.dus.Upgrades_LRMovement))
                {
                    return -1f;
                }
                if (this.Level_LRMovement < 0)
                {
                    return -1f;
                }
                // The clamped level is written back, so reading this property can change
                // Level_LRMovement.
                if (this.Level_LRMovement >= this.dus.Upgrades_LRMovement.Length)
                {
                    this.Level_LRMovement = this.dus.Upgrades_LRMovement.Length - 1;
                }
                return this.dus.Upgrades_LRMovement[this.Level_LRMovement];
            }
        }

        /// <summary>
        /// TerminalVelocityDown, AirBurnRate, ShellRadius and LightAndDark repeat the LRMovement
        /// lookup over their own arrays and levels.
        /// </summary>
        public float TerminalVelocityDown
        {
            get
            {
                if (DiveyUpgrade.IsEmpty<float>(this.dus.Upgrades_TerminalVelocityDown))
                {
                    return -1f;
                }
                if (this.Level_TerminalVelocityDown < 0)
                {
                    return -1f;
                }
                if (this.Level_TerminalVelocityDown >= this.dus.Upgrades_TerminalVelocityDown.Length)
                {
                    this.Level_TerminalVelocityDown = this.dus.Upgrades_TerminalVelocityDown.Length - 1;
                }
                return this.dus.Upgrades_TerminalVelocityDown[this.Level_TerminalVelocityDown];
            }
        }

        public float AirBurnRate
        {
            get
            {
                if (DiveyUpgrade.IsEmpty<float>(this.dus.Upgrades_AirBurnRate))
                {
                    return -1f;
                }
                if (this.Level_AirBurnRate < 0)
                {
                    return -1f;
                }
                if (this.Level_AirBurnRate >= this.dus.Upgrades_AirBurnRate.Length)
                {
                    this.Level_AirBurnRate = this.dus.Upgrades_AirBurnRate.Length - 1;
                }
                return this.dus.Upgrades_AirBurnRate[this.Level_AirBurnRate];
            }
        }

        public float ShellRadius
        {
            get
            {
                if (DiveyUpgrade.IsEmpty<float>(this.dus.Upgrades_ShellRadius))
                {
                    return -1f;
                }
                if (this.Level_ShellRadius < 0)
                {
                    return -1f;
                }
                if (this.Level_ShellRadius >= this.dus.Upgrades_ShellRadius.Length)
                {
                    this.Level_ShellRadius = this.dus.Upgrades_ShellRadius.Length - 1;
                }
                return this.dus.Upgrades_ShellRadius[this.Level_ShellRadius];
            }
        }

        public float LightAndDark
        {
            get
            {
                if (DiveyUpgrade.IsEmpty<float>(this.dus.Upgrades_LightAndDark))
                {
                    return -1f;
                }
                if (this.Level_LightAndDark < 0)
                {
                    return -1f;
                }
                if (this.Level_LightAndDark >= this.dus.Upgrades_LightAndDark.Length)
                {
                    this.Level_LightAndDark = this.dus.Upgrades_LightAndDark.Length - 1;
                }
                return this.dus.Upgrades_LightAndDark[this.Level_LightAndDark];
            }
        }

        /// <summary>
        /// A negative level gives null, and levels 0 to 4 map to their own curves. Every level from
        /// 5 up returns the L5 curve, so unlike the arrays nothing is clamped or stored back.
        /// </summary>
        public AnimationCurve DivingCurve
        {
            get
            {

                if (this.Level_DivingCurve < 0)
                {
                    return null;
                }
                switch (this.Level_DivingCurve)
                {
                    case 0:
                        return this.dus.Upgrades_DivingCurve_L0;
                    case 1:
                        return this.dus.Upgrades_DivingCurve_L1;
                    case 2:
                        return this.dus.Upgrades_DivingCurve_L2;
                    case 3:
                        return this.dus.Upgrades_DivingCurve_L3;
                    case 4:
                        return this.dus.Upgrades_DivingCurve_L4;
                    default:
                        return this.dus.Upgrades_DivingCurve_L5;
                }
            }
        }
    }
}
