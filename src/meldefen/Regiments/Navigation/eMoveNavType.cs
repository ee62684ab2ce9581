namespace meldefen.Regiments.Navigation
{
    /// <summary>
    /// How a unit moves, which decides what blocks it: infantry squeezes by obstacles, vehicles keep
    /// their width away from them, helicopters fly over everything.
    /// </summary>
    public enum eMoveNavType
    {
        INFANTRY,
        VEHICLE,
        HELO
    }
}
