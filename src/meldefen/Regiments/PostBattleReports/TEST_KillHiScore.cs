/*
 * After scene setup and a 1.5 second wait, builds 74 fabricated LossReport entries and appends
 * them to KillReporter.active.unitLossReports. Each entry comes from a UnitDeathEventData made of
 * a random unit and a platoon plus its commander. The killer's callsign, parameters and stack are
 * copied into the report when a killer is present. The four batches are Kill1 (14 entries against
 * stack1's platoon), Kill2 (8 against stack2's), CoyKill (26 spread over a company platoon and its
 * subordinates) and alliedLoss (26 with the argument sources reversed). Every spawn event's
 * lastSpawnedInstance must be set by the time the wait ends, because later member accesses on it
 * would throw.
 */
using meldefen.Regiments.MissionScript;
using meldefen.Regiments.Platoons;
using meldefen.Regiments.Units;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using meldefen;

namespace meldefen.Regiments.PostBattleReports
{
    public
    class TEST_KillHiScore : SceneBehaviour
    {
        public SpawnPlatoonScriptEvent pse1;
        public SpawnPlatoonScriptEvent pse2;
        public SpawnPlatoonScriptEvent pse3;
        public SpawnPlatoonStackScriptEvent stack1;
        public SpawnPlatoonStackScriptEvent stack2;

        public SpawnPlatoonStackScriptEvent coyStack;

        public SpawnPlatoonScriptEvent enyKiller;
        public SpawnPlatoonScriptEvent alliedVictim;

        protected override void
        OnSceneSetUp() {
            base.OnSceneSetUp();

            StartCoroutine(MockReports());
        }

        private IEnumerator
        MockReports() {
            yield return new WaitForSeconds(1.5f);

            // One time report is shared by all 74 entries, so they all carry the same timestamp.
            TimeReport timeReport = TimeReport.GetCurrentTimeReport();

            // Units are drawn from a random one of these three platoons for the first three
            // batches.
            List<PlatoonCore> killers = new List<PlatoonCore>();
            killers.Add(pse1.lastSpawnedInstance);
            killers.Add(pse2.lastSpawnedInstance);
            killers.Add(pse3.lastSpawnedInstance);
            PlatoonCore plt2 = stack1.lastSpawnedInstance;
            PlatoonCore plt3 = stack2.lastSpawnedInstance;

            List<PlatoonCore> coyMembers = new List<PlatoonCore>();
            coyMembers.Add(coyStack.lastSpawnedInstance);
            // The company list holds the stack's lead platoon plus every platoon in its leader
            // module's slavePlts.
            coyMembers.AddRange(coyStack.lastSpawnedInstance.leaderModule.slavePlts);

            for (int i = 0; i < 14; i++)
            {
                UnitDeathEventData losData = new UnitDeathEventData(killers.GetRandom().units.GetRandom(), plt2, plt2.commander);
                // When UnitDeathEventData has no killer, the callsign falls back to an empty
                // string and the killer parameters and stack become null.
                LossReport loss = new LossReport(
                    timeReport,
                    "Kill1",
                    losData.killer.IsNotNull() ? losData.killer.callsign : "",
                    losData.loss.platoon.parameters,
                    losData.killer.IsNotNull() ? losData.killer.parameters : null,
                    losData.loss.commander,
                    losData.killingCmdr,
                    losData.killer.IsNotNull() ? losData.killer.stack : null
                );

                KillReporter.active.unitLossReports.Add(loss);
            }
            // This batch repeats the pattern with 8 entries against stack2's platoon, tagged
            // Kill2.
            for (int i = 0; i < 8; i++)
            {
                UnitDeathEventData unitKilled = 
                    new UnitDeathEventData(killers.GetRandom().units.GetRandom(), plt3, plt3.commander);
              
                LossReport loss = new LossReport(
                    timeReport,
                    "Kill2",
                    unitKilled.killer.IsNotNull() ? unitKilled.killer.callsign : "",
                    unitKilled.loss.platoon.parameters,
                    unitKilled.killer.IsNotNull() ? unitKilled.killer.parameters : null,
                    unitKilled.loss.commander,
                    unitKilled.killingCmdr,
                    unitKilled.killer.IsNotNull() ? unitKilled.killer.stack : null
                );
                KillReporter.active.unitLossReports.Add(loss);
            }

            for (int i = 0; i < 26; i++)
            {
                // A fresh random member is picked for each entry, so the 26 losses spread across
                // the company rather than landing on one platoon.
                PlatoonCore coyMember = coyMembers.GetRandom();
                UnitDeathEventData unitKilled = new UnitDeathEventData(killers.GetRandom().units.GetRandom(), coyMember, coyMember.commander);

                LossReport loss = new LossReport(
                   timeReport,
                   "CoyKill",
                   unitKilled.killer.IsNotNull() ? unitKilled.killer.callsign : "",
                   unitKilled.loss.platoon.parameters,
                   unitKilled.killer.IsNotNull() ? unitKilled.killer.parameters : null,
                   unitKilled.loss.commander,
                   unitKilled.killingCmdr,
                   unitKilled.killer.IsNotNull() ? unitKilled.killer.stack : null
                );
                KillReporter.active.unitLossReports.Add(loss);
            }

            for (int i = 0; i < 26; i++)
            {
                // The argument sources are reversed from the first three batches. The unit comes
                // from alliedVictim, while the platoon and commander come from enyKiller.
                UnitDeathEventData unitKilled = 
                    new UnitDeathEventData(alliedVictim.lastSpawnedInstance.units.GetRandom(), 
                                           enyKiller.lastSpawnedInstance,
                                           enyKiller.lastSpawnedInstance.commander);

                LossReport loss = new LossReport(
                   timeReport,
                   "alliedLoss",
                   unitKilled.killer.IsNotNull() ? unitKilled.killer.callsign : "",
                   unitKilled.loss.platoon.parameters,
                   unitKilled.killer.IsNotNull() ? unitKilled.killer.parameters : null,
                   unitKilled.loss.commander,
                   unitKilled.killingCmdr,
                   unitKilled.killer.IsNotNull() ? unitKilled.killer.stack : null
                );
                KillReporter.active.unitLossReports.Add(loss);
            }
        }
    }
}
