using UnityEngine;

namespace meldefen.Regiments.Commanders
{
    /// <summary> Parameters asset of a task force. </summary>
    [CreateAssetMenu]
    public class TaskForceParameters : ScriptableObject
    {
    }
}
