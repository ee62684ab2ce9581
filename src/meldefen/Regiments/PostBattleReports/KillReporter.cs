using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Regiments.PostBattleReports
{
    /// <summary> Collects the battle's losses for the post-battle reports. </summary>
    public class KillReporter : MonoBehaviour
    {
        static KillReporter _active;
        public static KillReporter active => SystemLocator.Get(ref _active);

        public List<LossReport> unitLossReports = new List<LossReport>();
    }
}
