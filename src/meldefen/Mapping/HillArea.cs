using meldefen.Mapping.Markup;

namespace meldefen.Mapping
{
	/// <summary>
	/// A hill: its closed paths outline it; the other areas' meshes are cut along them.
	/// </summary>
	public class HillArea : MapPathHolder
	{
	}
}
