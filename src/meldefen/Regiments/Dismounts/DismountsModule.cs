namespace meldefen.Regiments.Dismounts
{
    /// <summary> A platoon's dismounted infantry. </summary>
    public class DismountsModule
    {
        public DismountSquads dismSquads = new DismountSquads();
    }
}
