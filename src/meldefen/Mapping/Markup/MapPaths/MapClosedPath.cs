namespace meldefen.Mapping.Markup.MapPaths
{
	/// <summary>
	/// A map path whose last point joins the first: the outline of an area or of a hole in it.
	/// </summary>
	public class MapClosedPath : MapPath
	{
		public override bool isClosed => true;
	}
}
