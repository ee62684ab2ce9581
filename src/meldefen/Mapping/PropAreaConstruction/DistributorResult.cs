/*
 * Carries one placement from a distributor to the chunkers, which group results by position and
 * distributable and build instance matrices from position and rotation at unit scale.
 */
using UnityEngine;

namespace meldefen.Mapping.PropAreaConstruction
{
    /// <summary>One placed instance: where, how turned, and what.</summary>
    public class DistributorResult
    {
        public Vector3 position;
        public Quaternion rotation;
        public IDistributable distributable;

        public DistributorResult(Vector3 position, Quaternion rotation, IDistributable distributable)
        {
            this.position = position;
            this.rotation = rotation;
            this.distributable = distributable;
        }
    }
}
