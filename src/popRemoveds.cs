/*
 * Runs a remove-ads popup: hides it if the purchase key is 1, shows the sale or regular offer, and
 * closes it on Escape, the close button, or after forwarding a purchase to REMOVEads.reAds.
 */
using UnityEngine;

public class popRemoveds : MonoBehaviour {

    public GameObject pop;
    public GameObject popRemove;
    public GameObject popRemoveSale;
    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("buyRemoveAds") == 1)
            pop.SetActive(false);
        
       // Either sale flag selects the sale offer, and exactly one of the two offers is shown.
       if(REMOVEads.reAds.isSale || InputManager.manager.isSale)
        {
            popRemove.SetActive(false);
            popRemoveSale.SetActive(true);
        }
       else
        {
            popRemove.SetActive(true);
            popRemoveSale.SetActive(false);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            pop.SetActive(false);
    }

    public void BuyRemoveAds()
    {
        REMOVEads.reAds.BuyRemoveAds();
        pop.SetActive(false);
    }

    public void BuyRemoveAdsSale()
    {
        REMOVEads.reAds.BuyRemoveAdsSale();
        pop.SetActive(false);

    }


    public void btnX()
    {
        pop.SetActive(false);
    }
}
