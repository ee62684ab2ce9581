using meldefen.Mapping.Markup;

namespace meldefen.Mapping
{
	/// <summary>
	/// A wooded area: its closed paths outline the trees.
	/// </summary>
	public class ForestArea : MapPathHolder
	{
		public ForestAreaParameters parameters;
	}
}
