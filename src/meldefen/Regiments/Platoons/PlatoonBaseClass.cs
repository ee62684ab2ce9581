/*
 * A platoon that adds dismounted squads to PlatoonCore: BuildDismounts, which the factory calls
 * after the units are built, spawns each soldier visual as a child with a BoidCore tied to this
 * platoon, and Remove disposes those visuals before the base removal runs.
 */
using meldefen.Regiments.Dismounts;
using meldefen.Regiments.Units;
using UnityEngine;

namespace meldefen.Regiments.Platoons
{
    /// <summary>
    /// The platoon the factory builds: a PlatoonCore with its dismounted squads.
    /// </summary>
    public class PlatoonBaseClass : PlatoonCore
    {
        public const float BOID_SPACING = 2;

        public DismountsModule dismounts = new DismountsModule();

        /// <summary> Places squadCount squads of squadSize soldiers in rows behind the platoon. </summary>
        public void BuildDismounts()
        {
            UnitParameters up = parameters.dismountParameters;
            // Platoon types without dismount parameters get no squads.
            if (up == null) return;

            for (int s = 0; s < parameters.squadCount; s++)
            {
                var squad = new DismountSquad();
                for (int b = 0; b < parameters.squadSize; b++)
                {
                    // Each row is centred across x and sits two spacings further back than the one
                    // before: with squadSize 4, row 0 has x offsets -3, -1, 1 and 3 and a z offset
                    // of -4.
                    Vector3 pos = position + new Vector3((b - (parameters.squadSize - 1) * 0.5f) * BOID_SPACING, 0, -(s + 1) * BOID_SPACING * 2);
                    GameObject go = UnitConstructor.BuildVisual(up.visualRig.template, pos, Quaternion.identity, transform);
                    BoidCore boid = go.GetComponent<BoidCore>() ?? go.AddComponent<BoidCore>();
                    boid.platoon = this;
                    boid.parameters = up;
                    squad.boids.Add(boid);
                }
                dismounts.dismSquads.squads.Add(squad);
            }
        }

        public override void Remove(bool returnToPools)
        {
            foreach (DismountSquad squad in dismounts.dismSquads.squads)
            {
                // Each soldier is disposed with the same returnToPools choice that the base
                // removal gets.
                squad.boids.ForEach(b => UnitConstructor.Dispose(b.gameObject, returnToPools));
            }
            dismounts.dismSquads.squads.Clear();
            base.Remove(returnToPools);
        }
    }
}
