namespace meldefen.Regiments.Zones
{
    /// <summary> A zone of the map made of graph nodes; groups of platoons are placed in one. </summary>
    public class NodeZone
    {
    }
}
