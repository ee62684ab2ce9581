namespace meldefen.Mapping
{
	/// <summary>
	/// How a map path is turned into the path the game uses.
	/// </summary>
	public struct MapPathRequestSettings
	{
		/// <summary>
		/// Greatest distance between the points of the path; 0 or less keeps only the control points.
		/// </summary>
		public float resolution;

		/// <summary>
		/// A curve through the control points (Catmull-Rom) instead of straight lines between them.
		/// </summary>
		public bool smooth;

		/// <summary>
		/// When shapes are made, a closed path lying inside another becomes its hole.
		/// </summary>
		public bool includeHoles;

		/// <summary>
		/// The points take the map's ground height.
		/// </summary>
		public bool alignToHeightmap;

		public MapPathRequestSettings( float resolution, bool smooth, bool includeHoles, bool alignToHeightmap )
		{
			this.resolution = resolution;
			this.smooth = smooth;
			this.includeHoles = includeHoles;
			this.alignToHeightmap = alignToHeightmap;
		}
	}
}
