/// <summary>
/// Labels for the places a premium membership offer can appear; None is the default zero value.
/// </summary>
public enum PremiumMembershipPlacement
{
    None,
    PremiumMembershipColdStart,
    PremiumMembershipShop,
    PremiumMembership15Losing,
    PremiumMembership30Losing,
    PremiumMembership45Losing,
    PremiumMembershipNoAds,
    PremiumMembershipInterstitial,
    PremiumMembershipStart,
    PremiumMembershipOnFocus
}
