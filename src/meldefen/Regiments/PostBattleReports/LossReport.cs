/*
 * Holds the record of one lost unit in public fields that the constructor sets from its arguments;
 * KillReporter gathers these records in a list for the post-battle reports.
 */
using meldefen.Regiments.Commanders;
using meldefen.Regiments.Platoons;

namespace meldefen.Regiments.PostBattleReports
{
    /// <summary> One unit lost: when, why, whose it was and who killed it (killer fields may be null). </summary>
    public class LossReport
    {
        /// <summary>
        /// TimeReport.GetCurrentTimeReport fills one from Time.time.
        /// </summary>
        public TimeReport time;
        public string tag;
        public string killerCallsign;
        public PlatoonParameters lossParams;
        public PlatoonParameters killerParams;
        public Commander lossCmdr;
        public Commander killerCmdr;
        /// <summary>
        /// A PlatoonStack lists its leader first, then the platoons added after it.
        /// </summary>
        public PlatoonStack killerStack;

        public LossReport(TimeReport time, string tag, string killerCallsign, PlatoonParameters lossParams,
            PlatoonParameters killerParams, Commander lossCmdr, Commander killerCmdr, PlatoonStack killerStack)
        {
            this.time = time;
            this.tag = tag;
            this.killerCallsign = killerCallsign;
            this.lossParams = lossParams;
            this.killerParams = killerParams;
            this.lossCmdr = lossCmdr;
            this.killerCmdr = killerCmdr;
            this.killerStack = killerStack;
        }
    }
}
