using meldefen.Mapping.Markup;

namespace meldefen.Mapping
{
	/// <summary>
	/// An orchard: its closed paths outline the rows of trees; it always blocks line of sight.
	/// </summary>
	public class OrchardArea : MapPathHolder
	{
	}
}
