namespace meldefen.Regiments.MissionScript
{
    /// <summary>
    /// Mission event: spawns a platoon that has already lost its first lostUnits units.
    /// </summary>
    public class SpawnDamagedPlatoonScriptEvent : SpawnPlatoonScriptEvent
    {
        public int lostUnits = 1;

        public override void Fire()
        {
            base.Fire();
            var units = lastSpawnedInstance.units;
            for (int i = 0; i < lostUnits && units.Count > 0; i++) units[0].Kill();
        }
    }
}
