using meldefen.Mapping.Markup;

namespace meldefen.Mapping
{
	/// <summary>
	/// A built-up area: its closed paths outline the buildings; it always blocks line of sight.
	/// </summary>
	public class UrbanArea : MapPathHolder
	{
	}
}
