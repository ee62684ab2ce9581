namespace meldefen.Mapping
{
	/// <summary>How generated vertices are fitted to the terrain heightmap.</summary>
	public enum eAlignMode
	{
		/// <summary>Vertices keep the heights of the shapes they come from.</summary>
		None,
		/// <summary>Every vertex takes the map's height at its position.</summary>
		Full
	}
}
