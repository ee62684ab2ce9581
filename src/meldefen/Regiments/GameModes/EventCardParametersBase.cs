using UnityEngine;

namespace meldefen.Regiments.GameModes
{
	/// <summary>
	/// Base of the event-card assets a campaign deals its hands from.
	/// </summary>
	public class EventCardParametersBase : ScriptableObject
	{
	}
}
