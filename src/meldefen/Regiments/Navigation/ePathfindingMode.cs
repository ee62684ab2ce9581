namespace meldefen.Regiments.Navigation
{
    /// <summary>
    /// FAST searches a grid of twice the cell size; PRECISE the pathfinder's own cells.
    /// </summary>
    public enum ePathfindingMode
    {
        PRECISE,
        FAST
    }
}
