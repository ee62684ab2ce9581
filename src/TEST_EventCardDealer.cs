/*
 * Deal copies the campaign descriptor's event cards into a list and stores the hand that
 * RegManagerEventCards.DealHand returns for it.
 */
using UnityEngine;
using meldefen.Regiments.GameModes;
using System.Linq;
using System.Collections.Generic;

public class TEST_EventCardDealer : MonoBehaviour
{
	public WarfareCampaignDescriptor campDesc;

	public List<EventCardParametersBase> hand;

	void Deal()
	{
		var listOfCards = campDesc
			.eventCards
			.ToList();

		hand = RegManagerEventCards.DealHand(listOfCards);
	}
}
