namespace meldefen.Regiments.Commanders
{
    /// <summary> A task force in the shop, built after its parameters. </summary>
    public class TaskForce
    {
        public TaskForceParameters parameters;

        public TaskForce(TaskForceParameters parameters)
        {
            this.parameters = parameters;
        }
    }
}
