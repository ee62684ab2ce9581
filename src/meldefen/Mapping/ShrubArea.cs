using meldefen.Mapping.Markup;

namespace meldefen.Mapping
{
	/// <summary>
	/// An area of shrubs: its closed paths outline them; it takes forest parameters.
	/// </summary>
	public class ShrubArea : MapPathHolder
	{
		public ForestAreaParameters parameters;
	}
}
