using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Regiments.Commanders
{
    /// <summary> Parameters asset of a task force: the platoons it brings. </summary>
    [CreateAssetMenu]
    public class TaskForceParameters : ScriptableObject
    {
        public List<PlatoonParameters> platoons = new List<PlatoonParameters>();
    }
}
