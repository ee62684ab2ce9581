namespace meldefen.Mapping.Markup.MapPaths
{
	/// <summary>
	/// A map path with two ends, such as a road or a hedge line.
	/// </summary>
	public class MapOpenPath : MapPath
	{
		public override bool isClosed => false;
	}
}
