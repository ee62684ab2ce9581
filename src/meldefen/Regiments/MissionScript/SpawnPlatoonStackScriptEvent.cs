using System.Collections.Generic;
using meldefen.Regiments.Platoons;

namespace meldefen.Regiments.MissionScript
{
    /// <summary>
    /// Mission event: spawns a leader platoon with its slave platoons beside it, all in one stack.
    /// </summary>
    public class SpawnPlatoonStackScriptEvent : SpawnPlatoonScriptEvent
    {
        public List<PlatoonParameters> slaveParams = new List<PlatoonParameters>();
        public float spacing = 40;

        public override void Fire()
        {
            base.Fire();
            PlatoonCore leader = lastSpawnedInstance;
            for (int i = 0; i < slaveParams.Count; i++)
            {
                PlatoonCore slave = Spawn(slaveParams[i], transform.position + transform.right * spacing * (i + 1));
                slave.stack = leader.stack;
                leader.stack.platoons.Add(slave);
                leader.leaderModule.slavePlts.Add(slave);
            }
        }
    }
}
