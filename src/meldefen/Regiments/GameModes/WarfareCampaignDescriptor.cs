using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Regiments.GameModes
{
	/// <summary>
	/// A warfare campaign asset: the event cards its hands are dealt from.
	/// </summary>
	public class WarfareCampaignDescriptor : ScriptableObject
	{
		public List<EventCardParametersBase> eventCards = new List<EventCardParametersBase>();
	}
}
