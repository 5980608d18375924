using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    /// <summary>
    /// IAPManager (the sixteen packs' store products), GoldenShopControl, WeaponsPackRemoteHandler,
    /// SpecialOfferManager and PremiumMembershipPlacements on Managers; the fourteen weapons pack
    /// banners in the weapons screen's carousel (Canvas/Weapons/Packs/Content), and the
    /// limited-time offer on the home screen (Canvas/Home/SpecialOffer).
    /// </summary>
    static partial void BuildOffers()
    {
        IAPManager iap = Manager<IAPManager>();
        IAPManager.Product[] products = new IAPManager.Product[16];
        for (int i = 0; i < products.Length; i++)
        {
            products[i] = new IAPManager.Product
            {
                purchase = (Purchase)(i + 1),
                productId = "weapons_pack_" + (i + 1),
                price = i + 1 == 13 ? 9.99f : 2.99f
            };
        }
        Set(iap, "products", products);
        Manager<GoldenShopControl>();

        // Pack numbers follow this order: nationalKnives is pack 1, allKnivesPack is pack 13.
        string[] packs =
        {
            "nationalKnives", "mysticalKnives", "militaryKnives", "huntingKnives", "holidayKnives",
            "giftKnives", "coldAndHotKnives", "brandKnives", "brandKnives2", "boxOfAxes",
            "travelerKnives", "technoAndMagicKnives", "allKnivesPack", "smallKnives"
        };
        WeaponsPackRemoteHandler handler = Manager<WeaponsPackRemoteHandler>();
        GameObject content = Find("Canvas/Weapons/Packs/Content");
        foreach (string pack in packs)
        {
            GameObject banner = Make(pack, content, typeof(Image));
            banner.GetComponent<Image>().sprite = Resources.Load<Sprite>("Packs/" + pack);
            Set(handler, pack + "Go", banner);
        }

        SpecialOfferManager offer = Manager<SpecialOfferManager>();
        // Hidden until SetPromo finds the offer valid.
        GameObject group = Make("SpecialOffer", Home);
        group.SetActive(false);
        Set(offer, "specialOfferData", Resources.Load<SpecialOfferData>("SpecialOffer/SpecialOfferData"));
        Set(offer, "specialOfferGroupGo", group);
        Set(offer, "offerImage", Make("Offer", group, typeof(Image)).GetComponent<Image>());
        Set(offer, "priceText", Make("Price", group, typeof(Text)).GetComponent<Text>());
        Set(offer, "timerText", Make("Timer", group, typeof(Text)).GetComponent<Text>());

        Manager<PremiumMembershipPlacements>();
    }
}
