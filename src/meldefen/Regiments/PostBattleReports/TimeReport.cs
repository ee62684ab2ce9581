using UnityEngine;

namespace meldefen.Regiments.PostBattleReports
{
    /// <summary> A moment of the battle, in game time. </summary>
    public class TimeReport
    {
        public float gameTime;

        public static TimeReport GetCurrentTimeReport()
        {
            return new TimeReport { gameTime = Time.time };
        }
    }
}
