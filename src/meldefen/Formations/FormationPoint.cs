using UnityEngine;

namespace meldefen.Formations
{
    /// <summary> A slot of a formation: where a platoon stands and which way it faces. </summary>
    public struct FormationPoint
    {
        public Vector3 position;
        public Quaternion rotation;

        public FormationPoint(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }
    }
}
