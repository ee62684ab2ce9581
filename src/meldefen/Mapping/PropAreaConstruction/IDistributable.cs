namespace meldefen.Mapping.PropAreaConstruction
{
    /// <summary>Something a distributor can place: a prop or tree kind.</summary>
    public interface IDistributable
    {
        /// <summary>Relative share of the placed points this kind takes among the others.</summary>
        float weight { get; }
    }
}
