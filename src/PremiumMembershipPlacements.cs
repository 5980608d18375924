/*
 * Sends premium membership offer analytics in three steps that share state. SetPlacement remembers
 * where the offer appeared and logs a show event. ClickPlacement logs a click for that placement
 * and marks it clicked. PurchasePlacement logs a purchase only when a placement is set and was
 * clicked, then clears both. The calls must run in this order for a purchase to count.
 */
using Scripts.Utilities;

public class PremiumMembershipPlacements : Singleton<PremiumMembershipPlacements> {

	/// <summary>
	/// None means no offer is in progress, and PurchasePlacement always returns to it.
	/// </summary>
	PremiumMembershipPlacement currentPlacement = PremiumMembershipPlacement.None;

	/// <summary>
	/// Set by ClickPlacement and cleared only by PurchasePlacement. A purchase event is sent only
	/// while this is true.
	/// </summary>
	bool placementClicked;

	public void SetPlacement(PremiumMembershipPlacement placement) {
		currentPlacement = placement;
		// Each placement is mapped to its own name plus a Show, Click or Purchase suffix; for
		// example, PremiumMembershipShop becomes PremiumMembershipShopShow. None, or any value not
		// listed, leaves the name empty.
		string placementName = string.Empty;
		switch (currentPlacement) {
		case PremiumMembershipPlacement.PremiumMembershipColdStart:
			placementName = "PremiumMembershipColdStartShow";
			break;
		case PremiumMembershipPlacement.PremiumMembershipShop:
			placementName = "PremiumMembershipShopShow";
			break;
		case PremiumMembershipPlacement.PremiumMembership15Losing:
			placementName = "PremiumMembership15LosingShow";
			break;
		case PremiumMembershipPlacement.PremiumMembership30Losing:
			placementName = "PremiumMembership30LosingShow";
			break;
		case PremiumMembershipPlacement.PremiumMembership45Losing:
			placementName = "PremiumMembership45LosingShow";
			break;
        case PremiumMembershipPlacement.PremiumMembershipNoAds:
			placementName = "PremiumMembershipNoAdsShow";
			break;
        case PremiumMembershipPlacement.PremiumMembershipInterstitial:
			placementName = "PremiumMembershipInterstitialShow";
			break;
        case PremiumMembershipPlacement.PremiumMembershipStart:
			placementName = "PremiumMembershipStartShow";
			break;
        case PremiumMembershipPlacement.PremiumMembershipOnFocus:
        placementName = "PremiumMembershipOnFocusShow";
            break;
		}
		// The event is sent even when the name is empty. placementClicked is left as it is, so a
		// click recorded before this call still counts toward a purchase under the new placement.
		Singleton<FirebaseAnalyticsControl>.Instance.PremiumMembershipPlacementEvent(placementName);
	}

	public void ClickPlacement() {
		// Uses the placement stored by the last SetPlacement. With None, an empty name is sent,
		// but the clicked flag is still set.
		string placementName = string.Empty;
		switch (currentPlacement) {
		case PremiumMembershipPlacement.PremiumMembershipColdStart:
			placementName = "PremiumMembershipColdStartClick";
			break;
		case PremiumMembershipPlacement.PremiumMembershipShop:
			placementName = "PremiumMembershipShopClick";
			break;
		case PremiumMembershipPlacement.PremiumMembership15Losing:
			placementName = "PremiumMembership15LosingClick";
			break;
		case PremiumMembershipPlacement.PremiumMembership30Losing:
			placementName = "PremiumMembership30LosingClick";
			break;
		case PremiumMembershipPlacement.PremiumMembership45Losing:
			placementName = "PremiumMembership45LosingClick";
			break;
        case PremiumMembershipPlacement.PremiumMembershipNoAds:
			placementName = "PremiumMembershipNoAdsClick";
			break;
        case PremiumMembershipPlacement.PremiumMembershipInterstitial:
			placementName = "PremiumMembershipInterstitialClick";
			break;
        case PremiumMembershipPlacement.PremiumMembershipStart:
			placementName = "PremiumMembershipStartClick";
			break;
        case PremiumMembershipPlacement.PremiumMembershipOnFocus:
        placementName = "PremiumMembershipOnFocusClick";
            break;
		}

		Singleton<FirebaseAnalyticsControl>.Instance.PremiumMembershipPlacementEvent(placementName);
		placementClicked = true;
	}

	public void PurchasePlacement() {
		string placementName = string.Empty;
		switch (currentPlacement) {
		case PremiumMembershipPlacement.PremiumMembershipColdStart:
			placementName = "PremiumMembershipColdStartPurchase";
			break;
		case PremiumMembershipPlacement.PremiumMembershipShop:
			placementName = "PremiumMembershipShopPurchase";
			break;
		case PremiumMembershipPlacement.PremiumMembership15Losing:
			placementName = "PremiumMembership15LosingPurchase";
			break;
		case PremiumMembershipPlacement.PremiumMembership30Losing:
			placementName = "PremiumMembership30LosingPurchase";
			break;
		case PremiumMembershipPlacement.PremiumMembership45Losing:
			placementName = "PremiumMembership45LosingPurchase";
			break;
        case PremiumMembershipPlacement.PremiumMembershipNoAds:
			placementName = "PremiumMembershipNoAdsPurchase";
			break;
        case PremiumMembershipPlacement.PremiumMembershipInterstitial:
			placementName = "PremiumMembershipInterstitialPurchase";
			break;
        case PremiumMembershipPlacement.PremiumMembershipStart:
			placementName = "PremiumMembershipStartPurchase";
			break;
        case PremiumMembershipPlacement.PremiumMembershipOnFocus:
        placementName = "PremiumMembershipOnFocusPurchase";
            break;
		}

		// For example, a purchase with no earlier click, or with no placement set, sends no event.
		if (currentPlacement != PremiumMembershipPlacement.None && placementClicked) {
			Singleton<FirebaseAnalyticsControl>.Instance.PremiumMembershipPlacementEvent(placementName);
		}
		// Both values are cleared even when nothing was logged, so the next offer starts from a
		// clean state.
		currentPlacement = PremiumMembershipPlacement.None;
		placementClicked = false;
	}
}
