/// <summary>
/// Value type with one integer field, partArrayIDOffset, and no behavior.
/// </summary>
public struct UnitSkeleton
{
    public int partArrayIDOffset;
}
