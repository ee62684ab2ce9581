using meldefen.Mapping.Markup;

namespace meldefen.Mapping
{
	/// <summary>
	/// Hedges: its paths run along the hedge lines.
	/// </summary>
	public class HedgeArea : MapPathHolder
	{
		public HedgeAreaParameters parameters;
	}
}
