using System.Collections.Generic;
using meldefen.Regiments.Commanders;

namespace meldefen.Regiments
{
    /// <summary> The task forces the player can call in. </summary>
    public class TaskForceShop
    {
        public List<TaskForce> taskForces = new List<TaskForce>();

        public TaskForce AddTF(TaskForceParameters tfParams)
        {
            var tf = new TaskForce(tfParams);
            taskForces.Add(tf);
            return tf;
        }
    }
}
