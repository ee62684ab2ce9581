/*
 * Builds a player's platoons: SpawnPlatoon names each one, gives it the owner's commander and its
 * own stack, lines its units up centred on the given position, adds its dismounts and lists it
 * with the owner.
 */
using meldefen.Regiments.Platoons;
using meldefen.Regiments.Units;
using UnityEngine;

namespace meldefen.Regiments
{
    /// <summary>
    /// Builds a player's platoons: the platoon object, its units in a line and its dismounted squads.
    /// </summary>
    public class PlatoonFactory
    {
        public const float UNIT_SPACING = 10;

        readonly Player owner;
        int spawnCount;

        public PlatoonFactory(Player owner)
        {
            this.owner = owner;
        }

        public PlatoonCore SpawnPlatoon(PlatoonConstructionData pcd)
        {
            PlatoonParameters p = pcd.pltParams;
            // The counter goes up before it is used, so the first callsign ends in 1.
            string callsign = p.name + " " + ++spawnCount;
            var plt = new GameObject(callsign).AddComponent<PlatoonBaseClass>();
            plt.transform.position = pcd.position;
            plt.parameters = p;
            plt.callsign = callsign;
            plt.commander = owner.commander;
            plt.stack = new PlatoonStack(plt);

            // A set cap can only lower the count below unitCount.
            int count = pcd.maxUnitCount.isSet ? Mathf.Min(pcd.maxUnitCount.value, p.unitCount) : p.unitCount;
            for (int i = 0; i < count; i++)
            {
                // Centres the line on the position: with count 4 the x offsets are -15, -5, 5 and
                // 15.
                Vector3 offset = Vector3.right * (i - (count - 1) * 0.5f) * UNIT_SPACING;
                plt.units.Add(UnitConstructor.BuildUnit(plt, p.unitParameters, pcd.position + offset));
            }
            plt.BuildDismounts();

            owner.platoons.Add(plt);
            return plt;
        }
    }
}
