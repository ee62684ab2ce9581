using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Regiments.GameModes
{
	/// <summary>
	/// Deals the event cards of a warfare game.
	/// </summary>
	public static class RegManagerEventCards
	{
		public const int HAND_SIZE = 3;

		/// <summary>
		/// Draws a hand of HAND_SIZE cards (fewer if the deck runs out) at random from the deck;
		/// the dealt cards are taken out of the deck, so a card is never dealt twice.
		/// </summary>
		public static List<EventCardParametersBase> DealHand(List<EventCardParametersBase> deck)
		{
			var hand = new List<EventCardParametersBase>(HAND_SIZE);
			while (hand.Count < HAND_SIZE && deck.Count > 0)
			{
				var ii = Random.Range(0, deck.Count);
				hand.Add(deck[ii]);
				deck.RemoveAt(ii);
			}
			return hand;
		}
	}
}
