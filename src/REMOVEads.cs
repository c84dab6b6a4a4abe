using UnityEngine;

/// <summary>
/// Publishes itself in Awake so SelectPet and popRemoveds can reach it in Start; buys the remove-ads
/// product through the store, and a paid purchase saves buyRemoveAds = 1.
/// </summary>
public class REMOVEads : MonoBehaviour {

    public static REMOVEads reAds;

    public bool YespetF;
    public bool YespetI;
    public bool YespetFI;
    public bool isSale;

    private void Awake()
    {
        reAds = this;
    }

    public void BuyRemoveAds()
    {
        Buy("remove_ads");
    }

    public void BuyRemoveAdsSale()
    {
        Buy("remove_ads_sale");
    }

    void Buy(string product)
    {
        if (Store.Buy(product))
        {
            PlayerPrefs.SetInt("buyRemoveAds", 1);
            PlayerPrefs.Save();
        }
    }
}
