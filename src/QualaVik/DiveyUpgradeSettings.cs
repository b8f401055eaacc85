/*
 * Holds the per-level upgrade tables: DiveyUpgrade indexes each float array by its upgrade level
 * and picks one of the six dive curves by the dive level.
 */
namespace QualaVik
{
    using UnityEngine;

    public class DiveyUpgradeSettings : MonoBehaviour
    {
        public float[] Upgrades_LRMovement;
        public float[] Upgrades_TerminalVelocityDown;
        public float[] Upgrades_AirBurnRate;
        public float[] Upgrades_ShellRadius;
        public float[] Upgrades_LightAndDark;
        public AnimationCurve Upgrades_DivingCurve_L0;
        public AnimationCurve Upgrades_DivingCurve_L1;
        public AnimationCurve Upgrades_DivingCurve_L2;
        public AnimationCurve Upgrades_DivingCurve_L3;
        public AnimationCurve Upgrades_DivingCurve_L4;
        public AnimationCurve Upgrades_DivingCurve_L5;
    }
}
